/*
 * Declares three internal classes, each with only an empty constructor.
 */
namespace WindowsService1.Component
{
    class Record
    {
        public Record()
        {
        }
    }

    class Monitor
    {
        public Monitor()
        {
        }
    }

    class SettingsReader
    {
        public SettingsReader()
        {
        }
    }

}
