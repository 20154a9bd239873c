/*
 * Records a payment and spreads it over a firm's terminals one month at a time. Pay adds the
 * firm's carried-over rest to the money. While the money covers the combined monthly price, it
 * buys one month for the device with the earliest PayTime. It then stores the leftover back on the
 * firm and snapshots every terminal's new PayTime. DeviceMoney and DevicePayTime are the
 * per-device rows it fills.
 */
using System;
using System.Collections.Generic;
using ScoutServer.Data.Terminals;

namespace ScoutServer.Data.Firms
{
	[Serializable]
	public class DeviceMoney
	{
		public String Id
		{
			get;
			set;
		}

		public double Money
		{
			get;
			set;
		}

		public DeviceMoney() { }
	}

	[Serializable]
	public class DevicePayTime
	{
		public string Id
		{
			get;
			set;
		}

		public DateTime PayTime
		{
			get;
			set;
		}

		public DevicePayTime() { }
	}

    [Serializable]
    public class Payment
    {
		public DateTime Data
		{
			get;
			set;
		}

		public double Money
		{
			get;
			set;
		}

		public string Account
		{
			get;
			set;
		}

		public string Comment
		{
			get;
			set;
		}

        /// <summary>
        /// Стоимость обслуживания шлюза
        /// </summary>
        public double ServerPrice
        {
            get;
            set;
        }

        /// <summary>
        /// Стоимость обслуживания сим-карт
        /// во всех устройствах клиента
        /// </summary>
        public double SimPrice
        {
            get;
            set;
        }

        /// <summary>
        /// Стоимость обесспечения доступа к порталу
        /// </summary>
        public double WebPrice
        {
            get;
            set;
        }

		public double Sum
		{
			get;
			set;
		}

		public double Rest
		{
			get;
			set;
		}

		//Список сумм платежа по конкретным устройствам
		private List<DeviceMoney> devicesMoney = new List<DeviceMoney>();
		public List<DeviceMoney> DevicesMoney
		{
			get
			{
				return this.devicesMoney;
			}
		}

		private List<DevicePayTime> devicePaytime = new List<DevicePayTime>();
		public List<DevicePayTime> DevicePayTime
		{
			get
			{
				return this.devicePaytime;
			}
		}

		/// <summary>
		/// Adds money to the row for this serial id, creating the row on first use, so a terminal
		/// paid for twice in one Pay call gets one row holding both amounts.
		/// </summary>
		private void PayForDevice(String id, double money)
		{
			int index = -1;

			for (int i = 0; i < DevicesMoney.Count; i++)
			{
				if (DevicesMoney[i].Id == id)
				{
					index = i;
					break;
				}
			}

			if (index == -1)
			{
				this.DevicesMoney.Add(new ScoutServer.Data.Firms.DeviceMoney()
					{
						Id = id,
						Money = money
					});	
			} else
			{
				DevicesMoney[index].Money += money;
			}
		}
        /// <summary>
        /// Money keeps the amount as given, but Sum, Rest and the firm's rest change only when
        /// there are terminals and the monthly price is positive. Example: prices 100+50+30 give
        /// 180, and money 500 plus firm.Rest 40 gives 540. The loop then runs three times (540,
        /// 360, 180) and leaves firm.Rest at 0. The lists are only appended to, so a second call on
        /// the same object adds more rows.
        /// </summary>
        public void Pay(Firm firm, TerminalCollection terminals, Double money)
        {
			this.Money = money;

			if (terminals.Count <= 0)
			{
				return;
			}

            Double priceSum = this.ServerPrice + this.SimPrice + this.WebPrice;

            if (priceSum > 0)
            {
                money += firm.Rest;
				Sum = money;

                while (money >= priceSum)
                {
					ScoutServer.Data.Terminals.Terminal terminal = GetLessDataTimeDevice(terminals);

					// Terminal normalises PayTime to the first of a month on both get and set, so
					// the month is added to that normalised date and the result is normalised
					// again.
					terminal.PayTime = terminal.PayTime.AddMonths(1);

                    money -= priceSum;

					this.PayForDevice(terminal.SerialId, priceSum);
                }

                firm.Rest = money;
				Rest = firm.Rest;

				foreach (ScoutServer.Data.Terminals.Terminal t in terminals)
				{
					this.DevicePayTime.Add(new DevicePayTime()
						{
							Id = t.SerialId,
							PayTime = t.PayTime
						});
				}
			}
        }

		/// <summary>
		/// Linear scan for the earliest PayTime. On ties the earlier terminal in the collection
		/// wins because the comparison is strict, so repeated loop iterations move on to the
		/// next-oldest device.
		/// </summary>
		private ScoutServer.Data.Terminals.Terminal GetLessDataTimeDevice(ScoutServer.Data.Terminals.TerminalCollection terminals)
		{
			if (terminals.Count < 0)
			{
				return null;
			}

			ScoutServer.Data.Terminals.Terminal result = terminals[0];

			for (int i = 1; i < terminals.Count; i++)
			{
				if (terminals[i].PayTime < result.PayTime)
				{
					result = terminals[i];
				}
			}

			return result;
		}
    }
}
