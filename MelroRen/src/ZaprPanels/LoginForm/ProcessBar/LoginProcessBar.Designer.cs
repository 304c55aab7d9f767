using System.Drawing;
using System.Windows.Forms;

namespace MelroRen.ZaprPanels.LoginForm.ProcessBar
{
    public class LoginProcessBar : Control
    {
        int _NumberOfBar = 7;
        int _IndexOfBar;

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public LoginProcessBar()
        {
            InitializeComponent();
            EnableDoubleBuffering();
        }

        /// <summary>
        /// 描かれる
        /// </summary>
        protected override void OnPaint(PaintEventArgs pe)
        {
            Graphics g = pe.Graphics;

            Pen Red = null;
            Pen Gray = null;

            try
            {
                Red = new Pen(Color.FromArgb(255, 51, 0), 3f);
                Gray = new Pen(Color.FromArgb(178, 178, 178), 3f);
                for (int i = 0; i < _NumberOfBar; i++)
                {
                    Point p1 = new Point(i * 6 + 2, 5);
                    Point p2 = new Point(i * 6 + 2, Height - 5);
                    if (i == _IndexOfBar)
                    {
                        g.DrawLine(Red, p1, p2);
                    }
                    else
                    {
                        g.DrawLine(Gray, p1, p2);
                    }
                }
            }
            catch
            {

            }
            finally
            {
                if (Red != null)
                    Red.Dispose();
                if(Gray != null)
                    Gray.Dispose();
            }

            base.OnPaint(pe);
        }

        private void EnableDoubleBuffering()
        {
            SetStyle(ControlStyles.UserPaint
                     | ControlStyles.SupportsTransparentBackColor
                     | ControlStyles.AllPaintingInWmPaint
                     | ControlStyles.DoubleBuffer, true);
            UpdateStyles();
        }

        #region "プロパティー"
        /// <summary>
        /// 何個目のカラーバーが強調か指定する
        /// </summary>
        public int IndexOfBar
        {
            get
            {
                return _IndexOfBar;
            }
            set
            {
                _IndexOfBar = value;
                Invalidate();
            }
        }
        #endregion


        /// <summary> 
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナによって生成されたコード

        /// <summary> 
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        #endregion
    }
}
