/*
 * Serializes each socket response to JSON with the injected serializer and hands the text to a
 * WebAbstractionLayer, which calls the page's receive function with it. Send reports delivery as a
 * bool and does not throw: an exception from either serializing or sending is logged, when a log
 * is set, and Send returns false.
 */
using System;
using System.IO;
using Newtonsoft.Json;
using RALROZA.Interfaces;

namespace RALROZA.AndroidReader
{
    /// <summary>
    /// Delivers socket responses to the page of a web view.
    /// </summary>
    public class WALSocketConnector : ISocketConnector
    {
        private readonly WebAbstractionLayer webAbstractionLayer;
        private readonly JsonSerializer serializer;

        public WALSocketConnector(WebAbstractionLayer webAbstractionLayer, JsonSerializer serializer)
        {
            this.webAbstractionLayer = webAbstractionLayer;
            this.serializer = serializer;
        }

        public bool Send(ISocketResponse response)
        {
            try
            {
                using (var writer = new StringWriter())
                {
                    serializer.Serialize(writer, response);
                    webAbstractionLayer.SendResponse(writer.ToString());
                }
                return true;
            }
            catch (Exception e)
            {
                Service.Log?.Error("Socket response not delivered", e);
                return false;
            }
        }
    }
}
