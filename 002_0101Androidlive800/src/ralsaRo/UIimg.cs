/*
 * Loads an image file into a control, picking how to apply it by the control's type. Buttons and
 * check boxes lose their text and get a hand cursor. Pure white pixels become transparent for
 * every control kind except TabPage, which gets the bitmap unchanged.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace ralsaRo
{
	class UIimg
	{
		private Control control;//定義控制項
		private Bitmap bitmap;//定義來源bitmap

		public void defineBackImg(Control control, String imgpath){
			//由於不能在image元件上直接刪除背景色 因此自定義函式進行刪除背景色
			FileStream image = new FileStream(imgpath, FileMode.Open, FileAccess.Read);
			try
			{
				Bitmap bmp = new Bitmap(image);
				this.control = control;
				this.bitmap = bmp;
				if (!(this.control == null || this.bitmap == null))
				{
					if (this.control is Button)
					{
						Button btn = (Button)this.control;
						btn.Text = "";
						btn.Cursor = Cursors.Hand;
						btn.Image = deletebackgroundcolor(bitmap);
					}
					if (this.control is CheckBox)
					{
						CheckBox btn = (CheckBox)this.control;
						btn.Text = "";
						btn.Cursor = Cursors.Hand;
						btn.Image = deletebackgroundcolor(bitmap);
					}
					if (this.control is PictureBox)
					{
						PictureBox p = (PictureBox)this.control;
						p.BackgroundImage = deletebackgroundcolor(this.bitmap);
						p.BackgroundImageLayout = ImageLayout.Stretch;
					}
					// TabPage derives from Panel, so it is left out here and handled by the next
					// branch without the transparency step.
					if (this.control is Panel && !(this.control is TabPage))
					{
						Panel p = (Panel)this.control;
						p.BackgroundImage = deletebackgroundcolor(this.bitmap);
						p.BackgroundImageLayout = ImageLayout.Stretch;
					}
					if (this.control is TabPage)
					{
						TabPage p = (TabPage)this.control;
						p.BackgroundImage = bitmap;
					}
				}
			}
			finally
			{
				image.Close();
				image.Dispose();
			}
        }

		//刪除白色背景
		private Bitmap deletebackgroundcolor(Bitmap bmp){
			// 白色会当做透明色处理  
			bmp.MakeTransparent(System.Drawing.ColorTranslator.FromHtml("#FFFFFF"));

			// MakeTransparent changes the given bitmap in place, so the returned object is the
			// same one that was passed in.
			return bmp;
		}
	}

}
