// Stand-in for the Umeng analytics SDK: an event is written to the console, nothing is sent.
namespace Umeng {
    public static class Analytics {
        public static void Event(string eventId) {
            System.Console.WriteLine("[Umeng] event " + eventId);
        }
    }
}
