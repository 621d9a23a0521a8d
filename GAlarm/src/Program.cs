/*
 * Starts the application by running frmStart as its main form on an MTA thread.
 */
using System;
using System.Windows.Forms;

namespace GAlarm
{
  static class Program
  {
    [MTAThread]
    static void Main()
    {
      Application.Run(new frmStart());
    }
  }
}
