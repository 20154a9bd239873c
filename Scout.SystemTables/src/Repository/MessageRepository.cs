/*
 * Reads and writes Message records, mapping each stored Messages row to a Message with
 * Mapper.Mapper.Map. Besides full and by-id reads, it lists the messages of a given type attached
 * to one object. TaskRepository uses that list to fill a task's notifications.
 */
using System;
using System.Collections.Generic;
using System.Data.Objects;
using System.Linq;
using Scout.SystemTables.BusinessObjects;

namespace Scout.SystemTables.Repository
{
    public class MessageRepository : RepositoryBase<Message, Messages>
    {
        public MessageRepository(SystemTablesEntities context) : base(context)
        {
        }

        public override List<Message> GetAll()
        {
            List<Message> messageList = new List<Message>();
            // Every row is returned, with no filter.
            foreach (Messages item in ObjectSet)
            {
                var tmpMessage = Mapper.Mapper.Map(item);
                messageList.Add(tmpMessage);
            }
            return messageList;
        }

        public List<Message> GetMessageByTypeAndObjectId(MessageType type, Guid objectId)
        {
            List<Message> messageList = new List<Message>();
            // The type is matched through the related MessageTypes row, comparing its Id with the
            // enum's byte value.
            foreach (Messages item in ObjectSet.Where(x=> (x.ObjectId == objectId) && (x.MessageTypes.Id == (byte) type)))
            {
                var tmpMessage = Mapper.Mapper.Map(item);
                messageList.Add(tmpMessage);
            }
            return messageList;
        }

        public override void WriteObject(Message message, long userHash)
        {
            // Chooses Insert or Update only by whether a row already holds this UniqueId.
            if (ObjectSet.FirstOrDefault(x => x.UniqueId == message.UniqueId) == null)
            {
                Insert(message, userHash);
            }
            else
            {
                Update(message, userHash);
            }
        }

        public override Message GetObjectById(Guid id)
        {
            var message = ObjectSet.FirstOrDefault(x => x.UniqueId == id);
            if (message == null)
                return null;
            return Mapper.Mapper.Map(message);
        }

        protected override Messages GetDaoObjectByUniqueId(SystemTablesEntities context, Guid uniqueId)
        {
            return ObjectSet.SingleOrDefault(c => c.UniqueId == uniqueId);
        }

    }
	
}
