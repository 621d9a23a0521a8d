/*
 * Opens the alarm popup for the numeric id given as the only argument; any other argument count
 * exits.
 */
using System;
using System.Windows.Forms;

namespace GAlarm
{
  static class Program
  {
    [MTAThread]
    static void Main(string[] args)
    {
      if (args.Length == 1)
      {
        Application.Run(new PopupForm(Convert.ToInt64(args[0])));
      }
    }
  } // class
}
