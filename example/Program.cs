/*
 * Constructs a DoorSystem, then calls its static open once.
 */
using IrisDoor;

namespace Example
{
    class Program
    {
        static void Main()
        {
            new DoorSystem();
            DoorSystem.open();
        }
    }
}
