/*
 * Declares the operations a messaging-service client offers: logging in and out, sending a message
 * to a terminal given as an object or by serial number, and reading or changing profiles,
 * terminals and a default profile id.
 */
using System.Collections.Generic;

using ZalbeNex.SkywaveMessaging.ServiceReference;

namespace ZalbeNex.SkywaveMessaging.Client
{
	public interface IWcfClient
	{
		void Login();
		int Logout();

		void SendSkywaveMessageBySerialNo(string terminalSerialNo, SkywaveMessage message);
		void SendSkywaveMessage(Terminal terminal, SkywaveMessage message);
		MessageStatus GetMessageStatus(Terminal terminal);
		List<Profile> GetShortProfiles();
		Profile GetProfile(Profile profileWithoutPatterns);
		void CreateProfileAndUpdateId(Profile profile);
		void UpdateProfile(Profile profile);
		void DeleteProfile(Profile profile);
		void CreateTerminalAndUpdateId(Terminal terminal);
		List<Terminal> GetTerminals();
		void UpdateTerminal(Terminal terminal);
		/// <summary>
		/// The nullable return lets an implementation report that no default profile id is set.
		/// </summary>
		long? GetDefaultProfileId();
		void SetDefaultProfileId(long id);
	}
}
