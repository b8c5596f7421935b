// Stand-in for the Selrolor.Belvinia backend SDK: registry, requests, logging, errors, serializer and handler factories.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Selrolor.Belvinia.Exceptions;
using Selrolor.Belvinia.Handlers;
using Selrolor.Belvinia.Logging;
using Selrolor.Belvinia.Protocol;
using Selrolor.Belvinia.Protocol.JSON;
using Selrolor.Belvinia.Server;

namespace Selrolor.Belvinia.Exceptions
{
    public class BelviniaException : Exception
    {
        public BelviniaException(string message) : base(message) { }
    }
}

namespace Selrolor.Belvinia
{
    public interface IRequest<T>
    {
        bool IsSuccessful { get; }
        T Result { get; }
        Exception Error { get; }
        IEnumerator Send();
    }

    // A request answered by the in-process server one frame after it is sent.
    public class ServerRequest<T> : IRequest<T>
    {
        private readonly string kind;
        private readonly Func<T> operation;

        public ServerRequest(string kind, Func<T> operation)
        {
            this.kind = kind;
            this.operation = operation;
        }

        public bool IsSuccessful { get; private set; }
        public T Result { get; private set; }
        public Exception Error { get; private set; }

        public IEnumerator Send()
        {
            IsSuccessful = false;
            Error = null;
            yield return null;
            try
            {
                Result = ServerStandIn.Run(kind, operation);
                IsSuccessful = true;
            }
            catch (Exception e)
            {
                Error = e;
            }
        }
    }

    public class ServerUnreachableException : BelviniaException
    {
        public ServerUnreachableException() : base("Server unreachable") { }
    }

    public class ProtocolBrokenException : BelviniaException
    {
        public ProtocolBrokenException(string message) : base(message) { }
    }

    public class InvalidSDKUsageException : BelviniaException
    {
        public InvalidSDKUsageException(string message) : base(message) { }
    }

    public class UndefinedObjectException : BelviniaException
    {
        public UndefinedObjectException(string message) : base(message) { }
    }

    public class InvalidCredentialsException : BelviniaException
    {
        public InvalidCredentialsException(string message) : base(message) { }
    }

    public class ConflictException : BelviniaException
    {
        public ConflictException(string message) : base(message) { }
    }

    public class InsufficientFundsException : BelviniaException
    {
        public InsufficientFundsException(string message) : base(message) { }
    }

    public class InvalidOperationException : BelviniaException
    {
        public InvalidOperationException(string message) : base(message) { }
    }

    public class NotQualifiedException : BelviniaException
    {
        public NotQualifiedException(string message) : base(message) { }
    }

    public enum OAuthProviders
    {
        Facebook
    }

    public class EmailPasswordLoginData
    {
        public EmailPasswordLoginData(string emailAddress, string password, string applicationId)
        {
            EmailAddress = emailAddress;
            Password = password;
            ApplicationId = applicationId;
        }

        public string EmailAddress { get; private set; }
        public string Password { get; private set; }
        public string ApplicationId { get; private set; }
    }

    public class MobileOAuthLoginData
    {
        public MobileOAuthLoginData(OAuthProviders provider, string applicationId, string userId, string accessToken)
        {
            Provider = provider;
            ApplicationId = applicationId;
            UserId = userId;
            AccessToken = accessToken;
        }

        public OAuthProviders Provider { get; private set; }
        public string ApplicationId { get; private set; }
        public string UserId { get; private set; }
        public string AccessToken { get; private set; }
    }

    public class Session
    {
        public string AccountId { get; set; }
        public IDictionary<string, object> Properties { get; set; } = new Dictionary<string, object>();
    }
}

namespace Selrolor.Belvinia.Logging
{
    public enum LogSeverity
    {
        Debug,
        Info,
        Warning,
        Error,
        Critical,
        INFO = Info,
        ERROR = Error
    }

    public class MultiChannelLogger
    {
        private readonly HashSet<string> muted = new HashSet<string>();

        public MultiChannelLogger(UnityEngine.ILogger logger)
        {
        }

        public void MuteChannel(string channel)
        {
            muted.Add(channel);
        }

        public void Log(string channel, LogSeverity severity, string message)
        {
            if (muted.Contains(channel))
            {
                return;
            }
            string line = string.Format("[{0}] {1}: {2}", channel, severity, message);
            if (severity >= LogSeverity.Error)
            {
                UnityEngine.Debug.LogError(line);
            }
            else if (severity == LogSeverity.Warning)
            {
                UnityEngine.Debug.LogWarning(line);
            }
            else
            {
                UnityEngine.Debug.Log(line);
            }
        }
    }
}

namespace Selrolor.Belvinia.Protocol.JSON
{
    // Reads JSON into plain values: objects become Dictionary<string, object>, arrays List<object>.
    public static class JsonValues
    {
        public static object ToPlain(JToken token)
        {
            switch (token.Type)
            {
                case JTokenType.Object:
                    return ((JObject)token).Properties().ToDictionary(p => p.Name, p => ToPlain(p.Value));
                case JTokenType.Array:
                    return token.Select(ToPlain).ToList();
                case JTokenType.Null:
                case JTokenType.Undefined:
                    return null;
                default:
                    return ((JValue)token).Value;
            }
        }
    }

    // Keeps IDictionary<string, object> property bags plain when entities are read.
    public class PlainDictionaryConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(IDictionary<string, object>) || objectType == typeof(Dictionary<string, object>);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            return JsonValues.ToPlain(JToken.Load(reader)) as Dictionary<string, object>;
        }

        public override bool CanWrite
        {
            get { return false; }
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }
    }
}

namespace Selrolor.Belvinia.Protocol
{
    public class JSONProtocolSerializer
    {
        public static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            Converters = { new PlainDictionaryConverter() },
            NullValueHandling = NullValueHandling.Ignore,
            DateTimeZoneHandling = DateTimeZoneHandling.Utc
        };

        public string Serialize(object value)
        {
            return JsonConvert.SerializeObject(value, Formatting.Indented, Settings);
        }

        public T Deserialize<T>(string json)
        {
            try
            {
                return JsonConvert.DeserializeObject<T>(json, Settings);
            }
            catch (JsonException e)
            {
                throw new ProtocolBrokenException(e.Message);
            }
        }

        public IList<object> DeserializeMany(string json)
        {
            try
            {
                return JsonValues.ToPlain(JToken.Parse(json)) as IList<object>;
            }
            catch (JsonException e)
            {
                throw new ProtocolBrokenException(e.Message);
            }
        }
    }
}

namespace Selrolor.Belvinia.Handlers
{
    // No HTTP is done: every request is answered by the in-process server.
    public interface IRequestHandlerFactory
    {
    }
}

namespace Selrolor.Belvinia.Request
{
    public class BestHttpRequestHandlerFactory : IRequestHandlerFactory
    {
    }

    public class UnityWebRequestHandlerFactory : IRequestHandlerFactory
    {
    }
}

namespace Selrolor.Belvinia.Common
{
    public static class ServerClock
    {
        // A fixed first day, so every fresh server starts at the same time.
        public static readonly DateTime FirstDay = new DateTime(2020, 6, 1, 12, 0, 0, DateTimeKind.Utc);
    }
}
