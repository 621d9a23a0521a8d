/*
 * Saves and restores the power-suspend and backlight timeouts in the registry. GetOrig copies the
 * four registry values into the public fields. SetNew writes zero suspend timeouts and one-unit
 * backlight timeouts, and SetOrig writes the fields back. Both write paths end by calling
 * Functions.BacklightChangeEvent.
 */
using Microsoft.Win32;

namespace GAlarm
{
	public class BacklightClass
	{
		/// <summary>
		/// Minus one marks a value not yet known, and SetOrig writes nothing while any of the four
		/// fields is negative.
		/// </summary>
		public int ACTimeout = -1;
		public int BatteryTimeout = -1;
		public int BattSuspendTimeout = -1;
		public int ACSuspendTimeout = -1;

		public BacklightClass()
		{
		}

		public void SetNew()
		{
			Microsoft.Win32.Registry.SetValue(@"HKEY_LOCAL_MACHINE\System\CurrentControlSet\Control\Power\Timeouts", "BattSuspendTimeout", 0);
			Microsoft.Win32.Registry.SetValue(@"HKEY_LOCAL_MACHINE\System\CurrentControlSet\Control\Power\Timeouts", "ACSuspendTimeout", 0);
			Microsoft.Win32.Registry.SetValue(@"HKEY_CURRENT_USER\ControlPanel\BackLight", "BatteryTimeout", 1);
			Microsoft.Win32.Registry.SetValue(@"HKEY_CURRENT_USER\ControlPanel\BackLight", "ACTimeout", 1);
			ACTimeout = 2;
			BatteryTimeout = 2;
			ACSuspendTimeout = 0;
			BattSuspendTimeout = 0;
			Functions.BacklightChangeEvent();
		}
		
		public void SetOrig()
		{
			// For example, if GetOrig could not read ACTimeout, it stays at -1 and none of the
			// four values is written.
			if (ACTimeout >= 0 && BatteryTimeout >= 0 && ACSuspendTimeout >= 0 && BattSuspendTimeout >= 0)
			{
				Microsoft.Win32.Registry.SetValue(@"HKEY_LOCAL_MACHINE\System\CurrentControlSet\Control\Power\Timeouts", "BattSuspendTimeout", BattSuspendTimeout);
				Microsoft.Win32.Registry.SetValue(@"HKEY_LOCAL_MACHINE\System\CurrentControlSet\Control\Power\Timeouts", "ACSuspendTimeout", ACSuspendTimeout);
				Microsoft.Win32.Registry.SetValue(@"HKEY_CURRENT_USER\ControlPanel\BackLight", "BatteryTimeout", BatteryTimeout);
				Microsoft.Win32.Registry.SetValue(@"HKEY_CURRENT_USER\ControlPanel\BackLight", "ACTimeout", ACTimeout);
				Functions.BacklightChangeEvent();
			}
		}
		
		public void GetOrig()
		{
			try
			{
				// GetValue returns the given default when the value is missing. If the key is
				// missing it returns null, so the cast throws and the empty catch leaves the field
				// unchanged.
				BattSuspendTimeout = (int)Microsoft.Win32.Registry.GetValue(@"HKEY_LOCAL_MACHINE\System\CurrentControlSet\Control\Power\Timeouts", "BattSuspendTimeout", 40);
			}
			catch
			{
			}
			try
			{
				ACSuspendTimeout = (int)Microsoft.Win32.Registry.GetValue(@"HKEY_LOCAL_MACHINE\System\CurrentControlSet\Control\Power\Timeouts", "ACSuspendTimeout", 120);
			}
			catch
			{
			}
			try
			{
				BatteryTimeout = (int)Microsoft.Win32.Registry.GetValue(@"HKEY_CURRENT_USER\ControlPanel\BackLight", "BatteryTimeout", 30);
			}
			catch
			{
			}
			try
			{
				ACTimeout = (int)Microsoft.Win32.Registry.GetValue(@"HKEY_CURRENT_USER\ControlPanel\BackLight", "ACTimeout", 60);
			}
			catch
			{
			}
		}
	}
}
