// Stand-in for the online chat service behind the Juliet window, which can't be had here. It
// answers the window's JSON request, in JSON, that the service is not available here.
using Newtonsoft.Json.Linq;

namespace ZalleDor
{
    public static class ChatService
    {
        public static string Ask(string requestJson)
        {
            string question = (string)JObject.Parse(requestJson)["question"];
            return new JObject { ["answer"] = "The chat service is not available here, so \"" + question + "\" can't be answered." }.ToString();
        }
    }
}
