/*
 * Request and response shapes; ResponseBase carries a success flag and a message.
 */
namespace Models
{
    public class Common_Request
    {
    }

    public class ResponseBase
    {
        public bool Status;
        public string Message;
    }
}
