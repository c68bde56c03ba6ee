// Stand-in backend (see StandInServer.cs): its in-memory data and the starting catalogue file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Com.Talvivia.WebService;

namespace StandIn
{
    /// <summary>Root of StartData.xml: the catalogue and the message templates.</summary>
    [XmlRoot("startData")]
    public class StartData
    {
        [XmlElement("country")] public syncCountry[] Countries;
        [XmlElement("category")] public syncCategories[] Categories;
        [XmlElement("fieldDefinition")] public syncFieldDefinition[] FieldDefinitions;
        [XmlElement("cardDefinition")] public syncCardDefinition[] CardDefinitions;
        [XmlElement("message")] public MessageTemplate[] Messages;
    }

    /// <summary>A message every card of a card definition receives.</summary>
    public class MessageTemplate
    {
        [XmlAttribute] public long cardDefinitionId;
        [XmlAttribute] public messageType type;
        [XmlAttribute] public int validDays;
        public string subject;
        public string content;
    }

    public class ServerUser
    {
        public long Id;
        public string Email;
        public string PasswordMd5;
        public long CountryId;
        /// <summary>Field contents not tied to one card.</summary>
        public List<syncFieldContent> Fields = new List<syncFieldContent>();
    }

    public class ServerCard
    {
        public long Id;
        public long UserId;
        public long CardDefinitionId;
        public string CardNumber;
        public string BarcodeNumber;
        public bool HasBarcodeNumber;
        public DateTime? ExpirationDate;
        /// <summary>ZXing format name of the barcode image.</summary>
        public string BarcodeType = "CODE_128";
        public DateTime UpdatedUTC;
        /// <summary>Field contents of a detached card.</summary>
        public List<syncFieldContent> Fields = new List<syncFieldContent>();
    }

    public class ServerShare
    {
        public long Id;
        public long CardId;
        public string Email;
    }

    public class ServerMessage
    {
        public long Id;
        public long CardId;
        public MessageTemplate Template;
        public DateTime SentUTC;
        public bool Read;
        public bool Deleted;
    }

    public partial class Store
    {
        public readonly StartData Catalogue;
        /// <summary>When the catalogue was loaded: rows count as updated since then.</summary>
        public readonly DateTime CatalogueDateUTC = DateTime.UtcNow;
        public readonly List<ServerUser> Users = new List<ServerUser>();
        /// <summary>Session token to user id.</summary>
        public readonly Dictionary<string, long> Sessions = new Dictionary<string, long>();
        public readonly List<ServerCard> Cards = new List<ServerCard>();
        public readonly List<ServerShare> Shares = new List<ServerShare>();
        public readonly List<ServerMessage> Messages = new List<ServerMessage>();
        /// <summary>When set, every sync reply says an application update is required.</summary>
        public bool UpdateRequired;
        long lastId = 1000;

        public Store(string dataFile)
        {
            using (Stream file = File.OpenRead(dataFile))
            {
                Catalogue = (StartData)new XmlSerializer(typeof(StartData)).Deserialize(file);
            }
        }

        /// <summary>A new id for any stored row.</summary>
        public long NextId()
        {
            return ++lastId;
        }

        /// <summary>The cards a user holds: own ones and those shared with the user's e-mail.</summary>
        public List<ServerCard> CardsOf(ServerUser user)
        {
            return Cards.FindAll(c => c.UserId == user.Id || Shares.Exists(s => s.CardId == c.Id && string.Equals(s.Email, user.Email, StringComparison.OrdinalIgnoreCase)));
        }
    }
}
