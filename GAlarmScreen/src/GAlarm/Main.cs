/*
 * Small value types for the alarm screen: an integer held inside a minimum and maximum, a checkbox
 * state with an enabled flag, and groups of skin bitmaps for button and checkbox states that free
 * their images together.
 */
using System.Drawing;
using System.Windows.Forms;

namespace GAlarm {
	public struct NmrBox {
		public int Minimum;
		public int Maximum;
		private int val;
		/// <summary>
		/// Clamps the starting value into the range. For example, mi 0, ma 59 and va 75 stores 59,
		/// and va -3 stores 0.
		/// </summary>
		public NmrBox(int mi, int ma, int va) {

			this.Minimum = mi;
			this.Maximum = ma;
			if (va > Maximum) {
				va = Maximum;
			} else if (va < Minimum) {
				va = Minimum;
			}
			val = va;
		}

		public int Value {
			get { return val; }
			// Uses the same clamping as the constructor. Changing Minimum or Maximum later does
			// not re-clamp the stored value.
			set {
				if (value > Maximum) {
					value = Maximum;
				} else if (value < Minimum) {
					value = Minimum;
				}
				val = value;
			}
		}
	}

	public struct ChkBox {
		public bool Checked;
		public bool Enabled;
		
		public ChkBox(bool chk) {
			this.Checked = chk;
			this.Enabled = true;
		}
	}

	public struct SkinBmp {
		public Bitmap Normal;
		public Bitmap Pressed;
		public Bitmap Disabled;

		/// <summary>
		/// Disposes whichever bitmaps are set and nulls all three, so a second call does nothing.
		/// Because this is a struct, only the copy it is called on is cleared.
		/// </summary>
		public void Dispose() {
			if (Normal != null) Normal.Dispose();
			if (Pressed != null) Pressed.Dispose();
			if (Disabled != null) Disabled.Dispose();
			Normal = null;	Pressed = null;	Disabled = null;
		}
	}

	public struct SkinChkBox {
		public Bitmap True;
		public Bitmap False;
		public Bitmap True_Disabled;
		public Bitmap False_Disabled;

		public void Dispose() {
			if (True != null) True.Dispose();
			if (False != null) False.Dispose();
			if (True_Disabled != null) True_Disabled.Dispose();
			if (False_Disabled != null) False_Disabled.Dispose();
			True = null; False = null; True_Disabled = null; False_Disabled = null;
		}
	}
}
