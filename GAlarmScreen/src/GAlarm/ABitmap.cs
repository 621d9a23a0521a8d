using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Resources;
using GAlarm;

namespace GAlarm {
	partial class ABitmap {
		static int MaxIterations = 50;
		
		public static Bitmap Bmp(int width, int height, PixelFormat pf) {
			int i = 0;
			while (i < MaxIterations) {
				i++;
				try {
					return new Bitmap(width, height, pf);
				} catch (OutOfMemoryException) {
					// Force garbage collection and try again.
					GC.Collect();
					// Wait for all finalizers to complete before continuing.
					GC.WaitForPendingFinalizers();
				}
			}
			// If we get here it is all over
			throw new InvalidOperationException("Giving up");
		}

		public static Bitmap Bmp(int width, int height) {
			int i = 0;
			while (i < MaxIterations) {
				i++;
				try {
					return new Bitmap(width, height);
				} catch (OutOfMemoryException) {
					// Force garbage collection and try again.
					GC.Collect();
					// Wait for all finalizers to complete before continuing.
					GC.WaitForPendingFinalizers();
				}
			}
			// If we get here it is all over
			throw new InvalidOperationException("Giving up");
		}

		public static Bitmap Bmp(Bitmap bmp) {
			int i = 0;
			while (i < MaxIterations) {
				i++;
				try {
					return new Bitmap(bmp);
				} catch (OutOfMemoryException) {
					// Force garbage collection and try again.
					GC.Collect();
					// Wait for all finalizers to complete before continuing.
					GC.WaitForPendingFinalizers();
				}
			}
			// If we get here it is all over
			throw new InvalidOperationException("Giving up");
		}

		public static Bitmap Bmp(string fn) {
			int i = 0;
			while (i < MaxIterations) {
				i++;
				try {
					return new Bitmap(new System.IO.MemoryStream(System.IO.File.ReadAllBytes(fn)));
				} catch (OutOfMemoryException) {
					// Force garbage collection and try again.
					GC.Collect();
					// Wait for all finalizers to complete before continuing.
					GC.WaitForPendingFinalizers();
				}
			}
			// If we get here it is all over
			throw new InvalidOperationException("Giving up");
		}

		public static Bitmap Bmp(System.IO.Stream str) {
			int i = 0;
			long start = str.CanSeek ? str.Position : 0;
			while (i < MaxIterations) {
				i++;
				try {
					return new Bitmap(str);
				} catch (OutOfMemoryException) {
					// Rewind the stream so the next attempt reads the whole image.
					if (str.CanSeek) { str.Position = start; }
					// Force garbage collection and try again.
					GC.Collect();
					// Wait for all finalizers to complete before continuing.
					GC.WaitForPendingFinalizers();
				}
			}
			// If we get here it is all over
			throw new InvalidOperationException("Giving up");
		}

		public static Bitmap Bmp(Image img) {
			int i = 0;
			while (i < MaxIterations) {
				i++;
				try {
					return new Bitmap(img);
				} catch (OutOfMemoryException) {
					// Force garbage collection and try again.
					GC.Collect();
					// Wait for all finalizers to complete before continuing.
					GC.WaitForPendingFinalizers();
				}
			}
			// If we get here it is all over
			throw new InvalidOperationException("Giving up");
		}

		public static void Save(Bitmap bmp, string dir, string fn) {
			if (!Variables.Cache) { return; }
			try {
				if (!System.IO.Directory.Exists(dir)) { System.IO.Directory.CreateDirectory(dir); }
				using (System.IO.FileStream fs = System.IO.File.Create(string.Format("{0}\\{1}", dir, fn))) bmp.Save(fs, ImageFormat.Png);
			} catch (Exception ex) {
				Debug.W("abmp", ex);
			}
		}
	}
}
