// A small working replacement of the sign-in service's client library (not to be had here), with
// only the members that the site calls. Its frame is the stand-in page stubs/frame.html.
namespace SPS.Client.Frame
{
    using System.Collections.Generic;
    using System.Configuration;

    using Newtonsoft.Json;

    public class FrameBuilder
    {
        private readonly Dictionary<string, string> parameters = new Dictionary<string, string>();

        protected FrameBuilder(string frame, string flow)
        {
            this.With("frame", frame).With("flow", flow);
        }

        public string FrameUrl
        {
            get { return ConfigurationManager.AppSettings["frameUrl"]; }
        }

        /// <summary>
        /// Returns the script that hands the parameters to the frame and posts the frame's answer
        /// to responseUrl as the form field result.
        /// </summary>
        public string GetScript(string responseUrl)
        {
            var settings = new JsonSerializerSettings { StringEscapeHandling = StringEscapeHandling.EscapeHtml };
            return "<script>\n(function () {\n"
                + "var parameters = " + JsonConvert.SerializeObject(this.parameters, settings) + ";\n"
                + "var responseUrl = " + JsonConvert.SerializeObject(responseUrl, settings) + ";\n"
                + @"window.addEventListener('message', function (e) {
    if (e.data === 'parameters') {
        e.source.postMessage(parameters, '*');
        return;
    }
    var form = document.createElement('form'), field = document.createElement('input');
    form.method = 'post';
    form.action = responseUrl;
    field.type = 'hidden';
    field.name = 'result';
    field.value = e.data.result;
    form.appendChild(field);
    document.body.appendChild(form);
    form.submit();
});
})();
</script>";
        }

        internal FrameBuilder With(string name, string value)
        {
            this.parameters[name] = value;
            return this;
        }
    }
}

namespace SPS.Client.Frame.NemId
{
    using System;

    public class NemIDFrameBuilder : FrameBuilder
    {
        public NemIDFrameBuilder() : base("nemid", "logon")
        {
        }

        public NemIDFrameBuilder WithTransactionContext(string transactionContext)
        {
            this.With("transactionContext", transactionContext);
            return this;
        }
    }

    public class KeyFileFrameBuilder : FrameBuilder
    {
        public KeyFileFrameBuilder() : base("keyfile", "logon")
        {
        }
    }

    public class SignFrameBuilder : FrameBuilder
    {
        protected SignFrameBuilder(string frame) : base(frame, "sign")
        {
        }

        public FrameBuilder SignText(string text)
        {
            return this.With("signText", text).With("signTextFormat", "text");
        }

        public FrameBuilder SignPdf(byte[] pdf)
        {
            return this.With("signText", Convert.ToBase64String(pdf)).With("signTextFormat", "pdf");
        }
    }

    public class NemIDSignFrameBuilder : SignFrameBuilder
    {
        public NemIDSignFrameBuilder() : base("nemid")
        {
        }
    }

    public class KeyFileSignFrameBuilder : SignFrameBuilder
    {
        public KeyFileSignFrameBuilder() : base("keyfile")
        {
        }
    }
}

namespace SPS.Client.Api.Exceptions
{
    using System;

    public class ValidationException : Exception
    {
        public ValidationException()
        {
        }

        public ValidationException(string status, string message) : base(message)
        {
            this.Status = status;
        }

        public string Status { get; }
    }
}

namespace SPS.Core.Api.Frame.NemID
{
    public class NemIDFlowResult
    {
        public AuthenticationInfo AuthenticationInfo { get; set; }
    }

    public class AuthenticationInfo
    {
        public string SubjectSerialNumber { get; set; }
    }
}

namespace SPS.Client.Validation.NemID
{
    using System;
    using System.Text;

    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;

    using SPS.Client.Api.Exceptions;
    using SPS.Core.Api.Frame.NemID;

    public class NemIDFlowValidator
    {
        /// <summary>
        /// Checks the frame's result: base64 of a JSON object with the outcome and the user id.
        /// </summary>
        public NemIDFlowResult Validate(string result)
        {
            if (string.IsNullOrEmpty(result))
            {
                throw new ValidationException("EmptyResult", "The frame sent no result.");
            }

            JObject answer;
            try
            {
                answer = JObject.Parse(Encoding.UTF8.GetString(Convert.FromBase64String(result)));
            }
            catch (Exception e) when (e is FormatException || e is JsonException)
            {
                throw new ValidationException("InvalidResult", "The result does not decode: " + e.Message);
            }

            var outcome = (string)answer["outcome"];
            if (outcome != "success")
            {
                throw new ValidationException("NotSuccessful", "The flow ended with the outcome '" + outcome + "'.");
            }

            var userId = (string)answer["userId"];
            if (string.IsNullOrEmpty(userId))
            {
                throw new ValidationException("NoUserId", "The result has no user id.");
            }

            return new NemIDFlowResult { AuthenticationInfo = new AuthenticationInfo { SubjectSerialNumber = userId } };
        }
    }
}
