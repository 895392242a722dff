/*
 * Declares an internal class with only an empty constructor.
 */
namespace Net
{
    class WebServer
    {
        public WebServer()
        {

        }
    }
}
