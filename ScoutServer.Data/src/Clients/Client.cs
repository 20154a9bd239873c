using System;
using System.Xml.Serialization;
using ScoutServer.Data.Terminals;
using ScoutServer.Data.Replication;
using NLog;
using ScoutServer.Data.Common;

namespace ScoutServer.Data.Clients
{
        /// <summary>
        /// Клиент сервера. При установлении соединения
        /// создается объект клиента, который передается
        /// в используемые реализации взаимодействия
        /// с подсистемой
        /// </summary>
        [Serializable]
        public class Client
        {
            #region Private fields


            /// <summary>
            /// Created on first read of Logger, not in the constructors, so the logger name picks
            /// up Description as it stands at that moment.
            /// </summary>
            Logger logger = null;
            
            #endregion


            #region Public properties

            /// <summary>
            /// Наименование
            /// </summary>
            public string Description
            {
                get;
                set;
            }

           /// <summary>
           /// Login пользователя
           /// </summary>
           public string Login
           {
              get;
              set;
           } // Login


           /// <summary>
           /// Password пользователя
           /// </summary>         
           public Password Password
           {
              get;
              set;
           } // Password


           /// <summary>
           /// Доступ данного пользователя разрешен/запрещен
           /// </summary>
           public bool AccessEnabled
           {
              get;
              set;
           } // AccessEnabled


            /// <summary>
            /// Разрешены ли данному пользователю
            /// соединения с сервером Scout только
            /// с *определенных IP-адресов.
            /// </summary>
            public bool IPAccess
            {
                get;
                set;
            } 


            /// <summary>
            /// Список IP-адресов, с которых
            /// данному пользователю разрешены
            /// соединения с сервером Scout.
            /// </summary>
            private IpAddressCollection ipAdresses = new IpAddressCollection();
              /// <summary>
              /// IpAdresses
              /// </summary>
              public IpAddressCollection IPAdresses
              {
                get { return ipAdresses; }
                set { ipAdresses = value; }
              } 


           /// <summary>
           /// Данный клиент в данный момент соединен или
           /// отключен от сервера Scout
           /// </summary>
           [XmlIgnore]
           public bool Connected
           {
              get;
              set;
           } // Connected
           

           /// <summary>
           /// Время подключения клиента
           /// к серверу Scout
           /// </summary>
           public DateTime ConnectDateTime
           {
              get;
              set;
           } // ConnectDateTime


           /// <summary>
           /// Время отключения клиента от
           /// сервера Scout
           /// </summary>
           public DateTime DisconnectDateTime
           {
              get;
              set;
           } // DisconnectDateTime

           /// <summary>
           /// IP-адрес клиента Scout
           /// </summary>
           private string ip = "0.0.0.0";
           /// <summary>
           /// IpAddress
           /// </summary>
           public string IpAddress
           {
            get
            { return ip; }
            set
            { ip = value; }
           } // IpAddress


            /// <summary>
            /// Устройства, которые доступны
            /// для работы данному клиенту.
            /// </summary>
            private ClientDeviceCollection clientDevices = new ClientDeviceCollection();
              /// <summary>
              /// ClientDevices
              /// </summary>
              public ClientDeviceCollection ClientDevices
              {
                get { return clientDevices; }
                set { clientDevices = value; }
              } // Devices


              /// <summary>
              /// Объект для хранения в нем дополнительной
              /// информации клиенте. Используется в
              /// различных программных реализациях
              /// </summary>
              [XmlIgnore]
              public object Tag
              {
                get;
                set;
              }


              /// <summary>
              /// Объект для хранения в нем дополнительной
              /// информации клиенте. Используется в
              /// различных программных реализациях.
              /// Необходим для дополнительного хранения
              /// информации
              /// </summary>
              [XmlIgnore]
              public object Tag2
              {
                  get;
                  set;
              }


              /// <summary>
              /// Текстовое сообщение о текущем состоянии клиента
              /// </summary>
              [XmlIgnore]
              public string StatusMessage
              {
                  get;
                  set;
              } // StatusMessage


              #region Replication
              /// <summary>
              /// Объект соединения с удаленным сервером
              /// </summary>
              [XmlIgnore]
              public ReplicatorServerConnection Connection
              {
                get;
                set;
              } // ReplicatorServerConnection



              /// <summary>
              /// СубСервер к которому принадлежит клиент
              /// </summary>
              private int firmId = -1;
              /// <summary>
              /// Stays -1 until it is assigned.
              /// </summary>
              public int FirmId
              {
              get { return firmId; }
              set { firmId = value; }
              }
        

            #endregion
               

            #region Logger
               /// <summary>
               /// Logger
               /// </summary>
               [XmlIgnore]
               public Logger Logger
               {
               get 
               { 
                if (logger == null)
                {
                  // The logger name is fixed on first use. A later change to Description does not
                  // rename it, and a null Description gives the name "Client - ".
                  logger = LogManager.GetLogger("Client - " + Description);
                }
                return logger;
              }
               set { logger = value; }
               }

            #endregion

               /// <summary>
               /// Включен ли режим логирования сообщений
               /// в/из клиентского приложения
               /// </summary>
               public bool EnableLog
               {
                   get;
                   set;
               } // EnableLog


            /// <summary>
            /// Profile and notes permission flags. Each defaults to false in both constructors.
            /// </summary>
            public bool CanWriteProfile
            {
                get;
                set;
            }

            public bool CanReadProfile
            {
                get;
                set;
            }

            public bool CanWriteNotes
            {
                get;
                set;
            }

            public bool CanReadNotes
            {
                get;
                set;
            }
            #endregion

            #region Constructors  
           /// <summary>
           /// Создание пустого объекта. Необходим для работы 
           /// механизма сериализации
           /// </summary>
           public Client()
           {
               // Repeats the field initializer, so every Client starts with an empty, non-null
               // device collection.
               clientDevices = new ClientDeviceCollection();
           }


           /// <summary>
           /// Конструктор с параметрами
           /// </summary>
           /// <param name="ADescr">Наименование</param>
           /// <param name="ALogin">Login пользователя</param>
           /// <param name="APass">Password пользователя</param>
           public Client(string ADescr, string ALogin, Password APass)
           {
              Description   = ADescr;
              Login         = ALogin;
              Password      = APass;
              // Only this constructor grants access. A Client made by the parameterless
              // constructor, as the XML serializer does, starts with AccessEnabled false.
              AccessEnabled = true;
              clientDevices = new ClientDeviceCollection();

           } // Конструктор Client(string ADescr, string ALogin, Password APass)


            /// <summary>
            /// Not set by either constructor, so it stays at the default value of ClientVersion
            /// until assigned.
            /// </summary>
            public ClientVersion Version
            {
                get;
                set;
            }

           #endregion

        } // Client
}
