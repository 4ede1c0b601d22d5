/*
 * Replaces every pixel whose RGB equals magenta with a given colour. The extension method keeps
 * each matched pixel's own alpha, while the pixel-by-pixel variant writes the new colour's alpha.
 */
using System;
using System.Drawing;

namespace BrivaRix.Eyetracking.GazeTextEntry
{
  public static class BitmapHelper
  {
    static void ChangeBitmapColorPixelByPixel(Bitmap bmp, Color color)
    {
      Color source = Color.Magenta;

      for (int x = 0; x < bmp.Width; x++)
      {
        for (int y = 0; y < bmp.Height; y++)
        {
          Color sourceColor = bmp.GetPixel(x, y);
          if (sourceColor.R == source.R &&
              sourceColor.G == source.G &&
              sourceColor.B == source.B)
          {
            bmp.SetPixel(x, y, color);
          }
        }
      }
    }

    public static void ChangeBitmapColor(this Bitmap bmp, Color color)
    {
      Color source = Color.Magenta;

      Rectangle rectangle = new Rectangle(0, 0, bmp.Width, bmp.Height);
      // Locking as Format32bppArgb lays each pixel out as four bytes in B, G, R, A order, which
      // the index arithmetic below assumes.
      System.Drawing.Imaging.BitmapData data = bmp.LockBits(
                                                   rectangle,
                                                   System.Drawing.Imaging.ImageLockMode.ReadWrite,
                                                   System.Drawing.Imaging.PixelFormat.Format32bppArgb);

      // Math.Abs keeps the size positive when a bottom-up bitmap reports a negative stride.
      byte[] pixelBuffer = new byte[Math.Abs(data.Stride) * bmp.Height];
      IntPtr scan0 = data.Scan0;

      System.Runtime.InteropServices.Marshal.Copy(scan0, pixelBuffer, 0, pixelBuffer.Length);

      for (int i = 0; i < pixelBuffer.Length; i += 4)
      {
        byte B = pixelBuffer[i];
        byte G = pixelBuffer[i + 1];
        byte R = pixelBuffer[i + 2];
        byte A = pixelBuffer[i + 3];

        if (R == source.R && G == source.G && B == source.B)
        {
          pixelBuffer[i] = color.B;
          pixelBuffer[i + 1] = color.G;
          pixelBuffer[i + 2] = color.R;
          // The original alpha is written back instead of color.A, so a recoloured pixel keeps its
          // transparency.
          pixelBuffer[i + 3] = A;
        }

      }
      
      // The buffer is only a copy, so edits reach the bitmap only once they are copied back before
      // UnlockBits.
      System.Runtime.InteropServices.Marshal.Copy(pixelBuffer, 0, scan0, pixelBuffer.Length);
      bmp.UnlockBits(data);

    }
  }
}
