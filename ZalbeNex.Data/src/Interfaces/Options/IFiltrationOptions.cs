/*
 * Filtration options: a dictionary mapping integer keys to FilterParams.
 */
using System.Collections.Generic;
using ZalbeNex.Data.Vehicles;

namespace ZalbeNex.Data.Interfaces.Options
{
	public interface IFiltrationOptions : IOptions
	{
		Dictionary<int, FilterParams> FiltrationOptions { get; }
	}
}
