/*
 * Declares adding a message tagged with an EmailMessageType, and starting or stopping the service.
 */
namespace ScoutServer.Core.Email
{
    public interface IEmailService
    {
        void AddMessage(string message, EmailMessageType type);
        void StartService();
        void StopService();
    }
}
