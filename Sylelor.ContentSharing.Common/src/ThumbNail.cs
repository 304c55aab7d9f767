/*
 * Makes 64 by 64 thumbnails from image files in two ways. GetThumbNailBytes_New crops the centre
 * of the image to fit and, where the picture doesn't cover the square, draws it over white. It
 * then encodes the result as JPEG bytes through ConvertBitmapToByteArray, giving null on any
 * failure. GetWinThumbnail instead scales the whole image to fit inside the square and returns the
 * bitmap. It returns a stock image for folders, for files whose extension IsImageFile rejects, and
 * on failure. IsImageFile checks against a static extension list built on first use.
 */
using System;
using System.Drawing;
using System.IO;
using System.Collections;
using System.Drawing.Imaging;

namespace Sylelor.ContentSharing.Common
{
	/// <summary>
	/// Summary description for ThumbNail.
	/// </summary>
	public class ThumbNail
	{	
        private const int _thumbNail_X = 64;
        private const int _thumbNail_Y = 64;
        static ThumbNail _InstanceThumbNail=null;
        static ArrayList _ImageFileList = null;
        public ThumbNail()
		{
		}
		#region get singleton instance of thumbnail
		public static ThumbNail GetThumbNailInstance()
		{
			if(_InstanceThumbNail==null)
			{
				_InstanceThumbNail = new ThumbNail();
			}

			return _InstanceThumbNail;
		}
		#endregion

		#region get the image file list
		private static ArrayList GetImageFileList()
		{
			if(_ImageFileList==null)
			{
				_ImageFileList = new ArrayList();
				_ImageFileList.Add(".bmp");
				_ImageFileList.Add(".gif");
				_ImageFileList.Add(".ico");
				_ImageFileList.Add(".jpe");
                _ImageFileList.Add(".jpeg");
				_ImageFileList.Add(".jpg");
				_ImageFileList.Add(".tif");
				_ImageFileList.Add(".tiff");
				_ImageFileList.Add(".png");
				
			}

			return _ImageFileList;
		}
		#endregion

		public byte[] GetThumbNailBytes_New(string filePath)
		{
			Bitmap imgInput=null;
			Bitmap imgOut=new Bitmap(_thumbNail_X, _thumbNail_X);
			Rectangle rectSource = new Rectangle();
			Rectangle rectDest = new Rectangle();
			try
			{
				// libgdiplus is handed the path as it is, so Windows separators are turned into this system's.
				imgInput = new Bitmap(filePath.Replace('\\', Path.DirectorySeparatorChar));
				bool filled = false;

				if(imgInput.Width <=_thumbNail_X && imgInput.Height <=_thumbNail_X)
				{
					rectSource = new Rectangle(0,0,imgInput.Width,imgInput.Height);
					rectDest=new Rectangle((_thumbNail_X - imgInput.Width)/2 , (_thumbNail_X - imgInput.Height)/2,imgInput.Width,imgInput.Height );
					filled = true;
				}
				else if(imgInput.Width <=_thumbNail_X && imgInput.Height >_thumbNail_X)
				{
					// A tall, narrow image keeps its full width and the middle 64 rows. For 40 by
					// 200, the source is (0, 68, 40, 64) and it lands at (12, 0), with white bars
					// left and right.
					rectSource = new Rectangle(0 , (imgInput.Height - _thumbNail_X)/2 , imgInput.Width,_thumbNail_X);
					rectDest=new Rectangle((_thumbNail_X - imgInput.Width)/2 , 0 , imgInput.Width,_thumbNail_X );
					filled=true;
				}
				else if(imgInput.Width >_thumbNail_X && imgInput.Height <=_thumbNail_X)
				{
					rectSource = new Rectangle((imgInput.Width - _thumbNail_X )/2 ,0 , _thumbNail_X , imgInput.Height);
					rectDest=new Rectangle( 0 , (_thumbNail_X - imgInput.Height)/2 , _thumbNail_X, imgInput.Height );
					filled=true;
				}
				else
				{
					// Both sides exceed 64, so the centred square of the shorter side is cut out
					// and scaled to fill the whole thumbnail, with no white fill. For 300 by 200
					// the source is (50, 0, 200, 200); a square image takes the else branch with x
					// 0.
					if(imgInput.Height > imgInput.Width)
					{
						rectSource = new Rectangle(0 , (imgInput.Height - imgInput.Width)/2 , imgInput.Width , imgInput.Width );
					}
					else
					{
						rectSource = new Rectangle((imgInput.Width - imgInput.Height)/2 , 0 , imgInput.Height , imgInput.Height );
					}

					rectDest=new Rectangle( 0 , 0 , _thumbNail_X , _thumbNail_X );
					filled=false;
				}

				using(Graphics gTemp = Graphics.FromImage(imgOut))
				{
					if(filled)
					{
						gTemp.FillRectangle(Brushes.White, 0 , 0 , imgOut.Width , imgOut.Height);
					}
					gTemp.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
					gTemp.DrawImage(imgInput , rectDest ,rectSource ,GraphicsUnit.Pixel  );
				}
				
				// The finally block disposes imgOut after this returns, so the caller gets only
				// the encoded copy.
				return ConvertBitmapToByteArray(imgOut);
			}
			
			catch
			{
				// Any failure, such as a missing or unreadable file, yields null rather than an
				// exception.
				return null;
			}
			finally
			{
				if(imgInput!=null)
				{
					imgInput.Dispose();
				}
				if(imgOut!=null)
				{
					imgOut.Dispose();
				}
			}
		}
		public Bitmap GetWinThumbnail(string filePath)
		{
			Bitmap imgInput=null;
			Bitmap imgOut=new Bitmap(_thumbNail_X, _thumbNail_X);
			Rectangle rectSource=new Rectangle();
			Rectangle rectDest=new Rectangle();
			try
			{
                // The stock images are returned in place of the output bitmap, which is released.
                if (Directory.Exists(filePath))
                {
                    imgOut.Dispose();
                    return ClientImages.thumbnail_folder;
                }
                if (!IsImageFile(filePath))
                {
                    imgOut.Dispose();
                    return ClientImages.thumbnail_generic;
                }
				imgInput = new Bitmap(filePath);

				int destWidth = imgInput.Width;
				int destHeight = imgInput.Height;

				float ratioWidth = (float)imgInput.Width/_thumbNail_X;
				float ratioHeight = (float)imgInput.Height/_thumbNail_X;
				
				// The larger ratio picks the side that becomes 64, and the other shrinks by the
				// same factor. For 200 by 100 the ratios are 3.125 and 1.5625, giving 64 by 32
				// placed at (0, 16). Small images are enlarged the same way, and equal ratios take
				// the else branch.
				if(ratioWidth>ratioHeight)
				{
					destWidth = _thumbNail_X;
					destHeight = (int)(imgInput.Height/ratioWidth);
				}
				else
				{
					destHeight = _thumbNail_X;
					destWidth = (int)(imgInput.Width/ratioHeight);
				}
				

				rectDest = new Rectangle((_thumbNail_X-destWidth)/2,(_thumbNail_Y-destHeight)/2 , destWidth, destHeight );
				rectSource = new Rectangle(0,0, imgInput.Width, imgInput.Height);
				using(Graphics gTemp = Graphics.FromImage(imgOut))
				{
					gTemp.FillRectangle(Brushes.White, 0 , 0 , imgOut.Width , imgOut.Height);
					gTemp.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
					gTemp.DrawImage(imgInput , rectDest ,rectSource ,GraphicsUnit.Pixel  );
				}

				// On success the caller owns this bitmap and disposes it; imgInput is released in
				// finally.
				return imgOut;
				
			}
			catch(Exception ex)
			{
				imgOut.Dispose();
				return ClientImages.thumbnail_generic;
			}
			finally
			{
				if(imgInput!=null)
					imgInput.Dispose();
			}
		}
		public bool IsImageFile(string fileName)
		{
			FileInfo fileInfo = new FileInfo(fileName);
			// Extension includes the dot and is lowercased, so Photo.JPG matches. Only the last
			// extension counts, and the file need not exist.
			if(GetImageFileList().Contains(fileInfo.Extension.ToLower()))
				return true;
			return false;
		}
		public byte[] ConvertBitmapToByteArray(Bitmap m_image)
		{
			MemoryStream ms = null;
			try
			{
				ms = new MemoryStream();
				m_image.Save(ms, ImageFormat.Jpeg);
				return ms.ToArray();
			}
			catch(Exception ex)
			{
				return null;
			}
			finally
			{
				if(ms!=null)
					ms.Dispose();
			}
		}
		private Bitmap BytesToImg(byte[] bmpBytes)
		{
			MemoryStream ms = new MemoryStream(bmpBytes);
			System.Drawing.Image img = System.Drawing.Image.FromStream(ms);
			// Copying into a new Bitmap detaches it from the stream, which GDI+ needs open for the
			// life of an image loaded from it, so the stream can then be closed.
			Bitmap b = new Bitmap(img);
			img.Dispose();
			System.GC.Collect();
			ms.Close();
			return b ;
		}
		private bool ImageAbort()
		{
			return false;
		}
		private bool ThumbnailCallback()
		{
			return true;
		}
	}
}
