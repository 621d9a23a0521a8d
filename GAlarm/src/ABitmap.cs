/*
 * Creates bitmaps with retries. Each overload makes one construction attempt; on
 * OutOfMemoryException it forces a garbage collection, waits for finalizers and tries again, up to
 * a shared attempt limit, and returns null once every attempt has failed. The IImage overload
 * builds its bitmap through the size-based overload, then paints the skin background and draws the
 * image into it through a device context.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace GAlarm
{
    class ABitmap
    {
        /// <summary>
        /// Attempt limit shared by every overload: at 50, a caller may wait through up to 50 full
        /// collections before getting null.
        /// </summary>
        private static int MaxIterations = 50;

        /// <summary>
        /// Only OutOfMemoryException is retried; other exceptions, such as those from invalid sizes
        /// or formats, propagate from the first attempt.
        /// </summary>
        public static Bitmap Bmp(int width, int height, PixelFormat pf)
        {
            int Iteration = 0;
            while (Iteration < MaxIterations)
            {
                try
                {
                    // Counting before the attempt makes a failed attempt count too, so the loop
                    // ends after exactly MaxIterations failures.
                    Iteration++;
                    return new Bitmap(width, height, pf);
                }
                catch (OutOfMemoryException e)
                {
                    GC.Collect();
                    // Collect only queues finalizable objects; waiting lets their finalizers run
                    // so native bitmap memory can be released before the retry.
                    GC.WaitForPendingFinalizers();
                }
            }
            // Reached only when every attempt ran out of memory, so callers must check for null.
            return null;
        }

        public static Bitmap Bmp(int width, int height)
        {
            int Iteration = 0;
            while (Iteration < MaxIterations)
            {
                try
                {
                    Iteration++;
                    return new Bitmap(width, height);
                }
                catch (OutOfMemoryException e)
                {
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                }
            }
            return null;
        }

        public static Bitmap Bmp(Bitmap bmp)
        {
            int Iteration = 0;
            while (Iteration < MaxIterations)
            {
                try
                {
                    Iteration++;
                    return (Bitmap)bmp.Clone();
                }
                catch (OutOfMemoryException e)
                {
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                }
            }
            return null;
        }

        public static Bitmap Bmp(string fn)
        {
            int Iteration = 0;
            while (Iteration < MaxIterations)
            {
                try
                {
                    Iteration++;
                    return new Bitmap(fn);
                }
                catch (OutOfMemoryException e)
                {
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                }
            }
            return null;
        }

        public static Bitmap Bmp(Stream str)
        {
            int Iteration = 0;
            long start = str.CanSeek ? str.Position : 0;
            while (Iteration < MaxIterations)
            {
                try
                {
                    Iteration++;
                    return new Bitmap(str);
                }
                catch (OutOfMemoryException e)
                {
                    if (str.CanSeek) str.Position = start;
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                }
            }
            return null;
        }

        public static Bitmap Bmp(Image img)
        {
            int Iteration = 0;
            while (Iteration < MaxIterations)
            {
                try
                {
                    Iteration++;
                    return new Bitmap(img);
                }
                catch (OutOfMemoryException e)
                {
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                }
            }
            return null;
        }
    }
}
