// Stand-in for the third-party FlightMode class that switches the phone's radio. There is no
// radio here: the radio counts as off (flight mode) while flightmode.txt lies beside the
// programs, and ToggleFlightMode creates or deletes that file. Each call but IsFlightMode prints
// one line to stderr.
using System;
using System.IO;

namespace GAlarm
{
    public class FlightMode
    {
        static string File
        {
            get { return Path.Combine(Functions.StartupPath, "flightmode.txt"); }
        }

        public void Initialize()
        {
            Console.Error.WriteLine("FlightMode: Initialize");
        }

        // 1: the radio is off
        public int IsFlightMode()
        {
            return System.IO.File.Exists(File) ? 1 : 0;
        }

        public void ToggleFlightMode()
        {
            Console.Error.WriteLine("FlightMode: ToggleFlightMode");
            if (IsFlightMode() == 1)
                System.IO.File.Delete(File);
            else
                System.IO.File.WriteAllText(File, "");
        }

        public void EnablePhone()
        {
            Console.Error.WriteLine("FlightMode: EnablePhone");
            System.IO.File.Delete(File);
        }

        public void Shutdown()
        {
            Console.Error.WriteLine("FlightMode: Shutdown");
        }
    }
}
