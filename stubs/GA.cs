// Stand-in for the GameAnalytics SDK: a design event is printed instead of being sent to the
// service.
using System;

public static class GA
{
    public static class API
    {
        public static class Design
        {
            public static void NewEvent(string eventName)
            {
                Console.WriteLine("GA design event: " + eventName);
            }

            public static void NewEvent(string eventName, float eventValue)
            {
                Console.WriteLine("GA design event: " + eventName + " = " + eventValue);
            }
        }
    }
}
