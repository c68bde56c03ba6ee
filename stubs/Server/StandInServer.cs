// Stand-in for the program's SOAP backend (the real server can't be had): one HttpListener endpoint
// on 127.0.0.1 that dispatches on the SOAP body's first element and keeps users, sessions, cards,
// shares and messages in memory, starting from the catalogue in StartData.xml.
// To add an operation, write another file with `partial class StandInServer` that implements
// `partial void RegisterCardOperations()` and calls Register<requestType>("elementName", handler) in it;
// the handler gets the request object and returns the reply object (serialized as <elementName>Response).
// Use Store (users, sessions, cards, shares, messages, NextId), UserOf(header), Ok()/Fail(...), Barcodes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using Com.Talvivia.WebService;

namespace StandIn
{
    public partial class StandInServer
    {
        const string SoapNs = "http://schemas.xmlsoap.org/soap/envelope/";

        class Operation
        {
            public Type RequestType;
            public Func<object, object> Handler;
            public bool Wrapped;
        }

        readonly Dictionary<string, Operation> operations = new Dictionary<string, Operation>();
        readonly Dictionary<string, XmlSerializer> serializers = new Dictionary<string, XmlSerializer>();
        readonly HttpListener listener = new HttpListener();

        /// <summary>Everything the server knows; lock it (handlers already run under the lock).</summary>
        public readonly Store Store;

        /// <summary>Renders barcode images and gives their URLs.</summary>
        public readonly Barcodes Barcodes;

        /// <summary>http://127.0.0.1:port, the base of every URL handed out.</summary>
        public readonly string BaseUrl;

        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8080;
            string data = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "StartData.xml");
            StandInServer server = new StandInServer(port, data);
            server.Start();
            Console.WriteLine("Stand-in server listening on " + server.BaseUrl);
            Thread.Sleep(Timeout.Infinite);
        }

        public StandInServer(int port, string dataFile)
        {
            BaseUrl = "http://127.0.0.1:" + port;
            listener.Prefixes.Add(BaseUrl + "/");
            Store = new Store(dataFile);
            Barcodes = new Barcodes(BaseUrl);
            foreach (syncCardDefinition definition in Store.Catalogue.CardDefinitions)
                definition.imageUrl = Barcodes.CardDefinitionImageUrl(definition.id);
            Register<loginUser>("loginUser", LoginUser, true);
            Register<register>("register", RegisterUser, true);
            Register<runSyncronization>("runSyncronization", RunSyncronization);
            Register<generate>("generate", Generate);
            RegisterCardOperations();
        }

        /// <summary>
        /// The card operations (CardOperations.cs): share card, invite friends, mark a message read
        /// or deleted, remove a card with or without its shares, and a card's barcode types.
        /// </summary>
        partial void RegisterCardOperations();

        /// <summary>Answers the request element named name with handler's reply.</summary>
        public void Register<TRequest>(string name, Func<TRequest, object> handler, bool wrapped = false)
        {
            operations[name] = new Operation { RequestType = typeof(TRequest), Handler = r => handler((TRequest)r), Wrapped = wrapped };
        }

        public void Start()
        {
            listener.Start();
            Thread thread = new Thread(Serve);
            thread.IsBackground = true;
            thread.Start();
        }

        public void Stop()
        {
            listener.Close();
        }

        /// <summary>The logged-in user a header's session token belongs to, or null.</summary>
        public ServerUser UserOf(headerV2 header)
        {
            long userId;
            if (header == null || header.sessionToken == null || !Store.Sessions.TryGetValue(header.sessionToken, out userId))
                return null;
            return Store.Users.Find(u => u.Id == userId);
        }

        public static resultCommon Ok()
        {
            return new resultCommon { operationResult = true };
        }

        public static resultCommon Fail(string title, string description)
        {
            return new resultCommon { operationResult = false, title = title, description = description };
        }

        /// <summary>The reply for a call whose session token is unknown.</summary>
        public static resultCommon NotLoggedIn()
        {
            return Fail("Session", "Your session has expired. Please log in again.");
        }

        void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                try
                {
                    if (context.Request.HttpMethod == "GET")
                        ServeImage(context);
                    else
                        ServeSoap(context);
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine(e);
                    try
                    {
                        context.Response.StatusCode = 500;
                    }
                    catch (InvalidOperationException)
                    {
                        // The headers are already out: the reply ends as it stands.
                    }
                }
                try
                {
                    context.Response.Close();
                }
                catch (Exception)
                {
                    // The client went away: drop the connection instead of ending this thread.
                    context.Response.Abort();
                }
            }
        }

        void ServeImage(HttpListenerContext context)
        {
            byte[] png;
            lock (Store)
            {
                png = Barcodes.ImageFor(context.Request.Url.AbsolutePath);
            }
            if (png == null)
            {
                context.Response.StatusCode = 404;
                return;
            }
            context.Response.ContentType = "image/png";
            context.Response.OutputStream.Write(png, 0, png.Length);
        }

        void ServeSoap(HttpListenerContext context)
        {
            XmlDocument document = new XmlDocument();
            document.Load(context.Request.InputStream);
            XmlElement request = FirstElement(FirstElement(document.DocumentElement, "Body"), null);
            Operation operation;
            if (request == null || !operations.TryGetValue(request.LocalName, out operation))
            {
                context.Response.StatusCode = 500;
                WriteEnvelope(context, w => { w.WriteStartElement("Fault", SoapNs); w.WriteElementString("faultcode", "Client"); w.WriteElementString("faultstring", "Unknown operation"); w.WriteEndElement(); });
                return;
            }
            string name = request.LocalName, ns = request.NamespaceURI;
            if (operation.Wrapped)
                request = FirstElement(request, null);
            object requestObject = SerializerFor(operation.RequestType, request.LocalName, request.NamespaceURI).Deserialize(new XmlNodeReader(request));
            object reply;
            lock (Store)
            {
                reply = operation.Handler(requestObject);
            }
            context.Response.ContentType = "text/xml; charset=utf-8";
            WriteEnvelope(context, w =>
            {
                if (operation.Wrapped)
                    w.WriteStartElement(name + "Response", ns);
                XmlSerializerNamespaces none = new XmlSerializerNamespaces();
                none.Add("", ns);
                SerializerFor(reply.GetType(), name + "Response", ns).Serialize(w, reply, none);
                if (operation.Wrapped)
                    w.WriteEndElement();
            });
        }

        void WriteEnvelope(HttpListenerContext context, Action<XmlWriter> body)
        {
            MemoryStream buffer = new MemoryStream();
            using (XmlWriter w = XmlWriter.Create(buffer, new XmlWriterSettings { Encoding = new System.Text.UTF8Encoding(false) }))
            {
                w.WriteStartElement("soap", "Envelope", SoapNs);
                w.WriteStartElement("Body", SoapNs);
                body(w);
                w.WriteEndElement();
                w.WriteEndElement();
            }
            context.Response.ContentLength64 = buffer.Length;
            buffer.WriteTo(context.Response.OutputStream);
        }

        XmlSerializer SerializerFor(Type type, string root, string ns)
        {
            string key = type.FullName + " " + root + " " + ns;
            XmlSerializer serializer;
            lock (serializers)
            {
                if (!serializers.TryGetValue(key, out serializer))
                {
                    serializer = new XmlSerializer(type, new XmlRootAttribute(root) { Namespace = ns });
                    serializers[key] = serializer;
                }
            }
            return serializer;
        }

        static XmlElement FirstElement(XmlNode parent, string localName)
        {
            if (parent == null)
                return null;
            foreach (XmlNode node in parent.ChildNodes)
                if (node is XmlElement && (localName == null || node.LocalName == localName))
                    return (XmlElement)node;
            return null;
        }
    }
}
