/*
 * Defines shared message name constants; Message1's value equals its name.
 */
namespace MCX
{
    public static class MediatorMessages
    {
        public const string Message1 = "Message1";
    }
}
