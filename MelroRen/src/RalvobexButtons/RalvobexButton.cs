using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MelroRen.General;

namespace MelroRen.RalvobexButtons
{
	/// <summary>
	/// Summary description for RalvobexButton.
	/// </summary>
	public class RalvobexButton : PictureBox
	{
		#region Variables 

		/// <summary>
		/// Click callback that takes only the sender, with no event arguments.
		/// </summary>
		public delegate void ButtonClickEventHandler(object sender);

		private Image _InputImage;
		private ImageList _ButtonImages;
		private int _ImageIndex;
		private ButtonClickEventHandler _ButtonClicked;

		private System.ComponentModel.Container components = null;

		#endregion
		
		#region Constructors - Windows API
		/// <summary>
		/// This constructor takes no arguments
		/// </summary>
		public RalvobexButton()
		{
			InitializeComponent();
		}

		/// <summary>
		/// This constructor takes the parent container as an argument.
		/// Although this constructor is not required when creating a
		/// component to run on a form, this constructor would be required
		/// for creating a custom button control.
		/// </summary>
		public RalvobexButton(System.ComponentModel.IContainer container)
		{
			// Adds this control to the container so the container disposes it.
			container.Add(this);
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// RalvobexButton
			// 
			this.Size = new System.Drawing.Size(76, 28);
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#endregion
	
		#region Properties - UserControl API

		/// <summary>
		/// The ButtonImages property is an ImageList object that holds 
		/// the button images for the current state.
		/// </summary>
		public ImageList ButtonImages
		{
			get { return _ButtonImages;}
			set 
			{ 
				_ButtonImages = value; 
			} 
		}

		/// <summary>
		/// Since I am inheriting from a PictureBox, I need to make the
		/// TabStop property public so they can get to it.
		/// </summary>
		public Boolean PublicTabStop
		{
			get { return TabStop; } 
			set { TabStop = value; } 
		}

		/// <summary>
		/// Since I am inheriting from a PictueBox, I need to make the
		/// TabIndex property public so they can get to it.
		/// </summary>
		public int PublicTabIndex
		{
			get { return TabIndex; }
			set { TabIndex = value; } 
		}

		/// <summary>
		/// The ImageIndex property sets the current index into the 
		/// image list of images. It calls another member function that
		/// sets the picture box to the image that is stored in that
		/// slot of the image list.
		/// </summary>
		public int ImageIndex
		{
			get { return _ImageIndex; }
			set
			{
				_ImageIndex = value;
				ChangeImage();
			}
		}

		/// <summary>
		/// In this simple example, the InputImage property is just
		/// a variable of type Image.  We don't have to do anything
		/// to it.
		/// </summary>
		public Image InputImage
		{
			get {return _InputImage;}
			set {_InputImage = value;}
		}

		/// <summary>
		/// ChangeImage assigns the appropriate image index to the picture box 
		/// so that the control is drawn according to its current state.
		/// </summary>
		private void ChangeImage()
		{
			// Throws if ButtonImages is null or the index is out of the list's range, so the
			// images must be set before ImageIndex.
			this.Image = _ButtonImages.Images[_ImageIndex];
		}

		#endregion

		#region Events - Mouse & Button
		/// <summary>
		/// This event is called whenever the mouse cursor gets close
		/// enough to the control to "enter" the control.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseEnter(EventArgs e)
		{
			// Index 3 stands for disabled: while it is shown, mouse events change no image and the
			// base handlers are not called.
			if(ImageIndex != 3)
			{
				ImageIndex = 1;
				base.OnMouseEnter (e);
			}
		}
		
		/// <summary>
		/// This event is called whenever the mouse cursor gets close
		/// enough to the control to "leave" the control.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseLeave(EventArgs e)
		{
			if(ImageIndex != 3)
			{
				ImageIndex = 0;
				base.OnMouseLeave (e);
			}
		}

		/// <summary>
		/// This event is called whenever the mouse cursor is over
		/// the control and the mouse button has been released.
		/// </summary>
		/// <param name="mevent"></param>
		protected override void OnMouseUp(MouseEventArgs mevent)
		{
			if(ImageIndex != 3)
			{
				ImageIndex = 1;
				// ButtonClicked fires only when the release point is inside the control, so a
				// press dragged off the button and released there is not a click.
				if(this.ClientRectangle.Contains( mevent.X,mevent.Y) && _ButtonClicked!=null)
				{
					_ButtonClicked(this); //My event that I declared below
				}
				base.OnMouseUp (mevent);
			}
		}

		/// <summary>
		/// This event is called whenever the mouse cursor is over
		/// the control and the mouse button is pressed.
		/// </summary>
		/// <param name="mevent"></param>
		protected override void OnMouseDown(MouseEventArgs mevent)
		{
			if(ImageIndex != 3)
			{
				ImageIndex = 2;
				base.OnMouseDown( mevent );
			}
		}

		#endregion

		#region Event Declarations

		//This for us to declare buttonclick event
		public event ButtonClickEventHandler ButtonClicked
		{
			// Synchronized locks the instance while handlers are added or removed.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add { _ButtonClicked += value; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove{ _ButtonClicked -= value; }
		}
		#endregion

	}
}
