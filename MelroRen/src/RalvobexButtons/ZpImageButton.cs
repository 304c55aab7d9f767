/*
 * Draws a four-state image button as a custom Control. Setting ButtomName picks a ButtonType,
 * CreateButton fetches that type's shared four-image list through one of the lazy getters, and the
 * ImageList setter stores it and sizes the control to it. Mouse and focus handlers move _State
 * between Clod, Hot and Depress and call Invalidate, and OnPaint maps the state to an image index
 * from 0 to 3. While Active is false, image 3 is drawn whatever the state is. Releasing the Return
 * key raises Click.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MelroRen.General;

namespace MelroRen.RalvobexButtons
{
	/// <summary>
	/// Summary description for ZpImageButton.
	/// </summary>
	public class ZpImageButton : System.Windows.Forms.Control
	{
		/// <summary>
		/// Starts as None, so a new button has no image list and OnPaint draws nothing until
		/// ButtomName is set to another value.
		/// </summary>
		private ButtonType _BottonName = ButtonType.None;
		
		/// <summary>
		/// Each value except None selects one getter in CreateButton.
		/// </summary>
		public enum ButtonType
		{
			Login,
			Cancel,
			AddShare,
			AddContact,
			DeleteLink,
			EditLink,
			SendNotification,
			CopyURL,
            /// <summary>
            /// None has no case in CreateButton, so choosing it leaves the current image list in
            /// place.
            /// </summary>
            None
		}

		/// <summary>
		/// The declared order doubles as the image index for the first three states, so Clod, Hot
		/// and Depress draw images 0, 1 and 2. Disable draws image 3.
		/// </summary>
		private enum States
		{
			Clod, Hot, Depress, Disable
		}

		/// <summary>
		/// Defaults to Clod, the first enum value, so an untouched button paints its first image.
		/// </summary>
		private ZpImageButton.States _State;
		private RalvobexImageList _Images;
		/// <summary>
		/// Kept apart from Enabled so that OnPaint can show the inactive image, and the setter can
		/// reset the state when the button becomes active again.
		/// </summary>
		private bool _Active = true;
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Each getter builds its image list once and caches it in a static field on
		/// RalvobexImageList, so every button of the same type shares one list.
		/// </summary>
		public RalvobexImageList GetLoginImageList()
		{
			if(RalvobexImageList._LoginImageList == null)
			{
				RalvobexImageList._LoginImageList = new RalvobexImageList();
				// The order of these AddImage calls fixes the indexes OnPaint uses: index 0 is
				// drawn at rest, 1 when hot or focused, 2 when pressed, and 3 when inactive or in
				// the Disable state.
				RalvobexImageList._LoginImageList.AddImage(Images_A.a_login_cold);
				RalvobexImageList._LoginImageList.AddImage(Images_A.a_login_hot);
				RalvobexImageList._LoginImageList.AddImage(Images_A.a_login_dp);
				RalvobexImageList._LoginImageList.AddImage(Images_A.a_login_dis);
			}
			return RalvobexImageList._LoginImageList;
		}

		public RalvobexImageList GetCancelButtonImageList()
		{
			if(RalvobexImageList._CancelImageList == null)
			{
				RalvobexImageList._CancelImageList = new RalvobexImageList();
				RalvobexImageList._CancelImageList.AddImage(Images_A.a_cancel_cold);
				RalvobexImageList._CancelImageList.AddImage(Images_A.a_cancel_hot);
				RalvobexImageList._CancelImageList.AddImage(Images_A.a_cancel_dp);
				RalvobexImageList._CancelImageList.AddImage(Images_A.a_cancel_dis);
			}
			return RalvobexImageList._CancelImageList;
		}

		public RalvobexImageList GetAddContactImageList()
		{
			if(RalvobexImageList._AddContactImageList == null)
			{
				RalvobexImageList._AddContactImageList = new RalvobexImageList();
				RalvobexImageList._AddContactImageList.AddImage(Images_A.a_add_cold);
				RalvobexImageList._AddContactImageList.AddImage(Images_A.a_add_hot);
				RalvobexImageList._AddContactImageList.AddImage(Images_A.a_add_dp);
				RalvobexImageList._AddContactImageList.AddImage(Images_A.a_add_dis);
			}
			return RalvobexImageList._AddContactImageList;
		}

		public RalvobexImageList GetAddShareImageList()
		{
			if(RalvobexImageList._AddShareImageList == null)
			{
				RalvobexImageList._AddShareImageList = new RalvobexImageList();
				RalvobexImageList._AddShareImageList.AddImage(Images_A.a_share_cold);
				RalvobexImageList._AddShareImageList.AddImage(Images_A.a_share_hot);
				RalvobexImageList._AddShareImageList.AddImage(Images_A.a_share_dp);
				RalvobexImageList._AddShareImageList.AddImage(Images_A.a_share_dis);
			}
			return RalvobexImageList._AddShareImageList;
		}

		public RalvobexImageList GetEditLinkImageList()
		{
			if(RalvobexImageList._EditLinkImageList == null)
			{
				RalvobexImageList._EditLinkImageList = new RalvobexImageList();
				RalvobexImageList._EditLinkImageList.AddImage(Images_A.a_edit_cold);
				RalvobexImageList._EditLinkImageList.AddImage(Images_A.a_edit_hot);
				RalvobexImageList._EditLinkImageList.AddImage(Images_A.a_edit_dp);
				RalvobexImageList._EditLinkImageList.AddImage(Images_A.a_edit_dis);
			}
			return RalvobexImageList._EditLinkImageList;
		}

		public RalvobexImageList GetDeleteLinkImageList()
		{
			if(RalvobexImageList._DeleteLinkImageList == null)
			{
				RalvobexImageList._DeleteLinkImageList = new RalvobexImageList();
				RalvobexImageList._DeleteLinkImageList.AddImage(Images_A.a_delete_cold);
				RalvobexImageList._DeleteLinkImageList.AddImage(Images_A.a_delete_hot);
				RalvobexImageList._DeleteLinkImageList.AddImage(Images_A.a_delete_dp);
				RalvobexImageList._DeleteLinkImageList.AddImage(Images_A.a_delete_dis);
			}
			return RalvobexImageList._DeleteLinkImageList;
		}

		public RalvobexImageList GetSendNotificationImageList()
		{
			if(RalvobexImageList._SendNotificationImageList == null)
			{
				RalvobexImageList._SendNotificationImageList = new RalvobexImageList();
				RalvobexImageList._SendNotificationImageList.AddImage(Images_A.a_send_cold);
				RalvobexImageList._SendNotificationImageList.AddImage(Images_A.a_send_hot);
				RalvobexImageList._SendNotificationImageList.AddImage(Images_A.a_send_dp);
				RalvobexImageList._SendNotificationImageList.AddImage(Images_A.a_send_dis);
			}
			return RalvobexImageList._SendNotificationImageList;
		}
		
		public RalvobexImageList GetCopyURLImageList()
		{
			if(RalvobexImageList._CopyURLImageList == null)
			{
				RalvobexImageList._CopyURLImageList = new RalvobexImageList();
				RalvobexImageList._CopyURLImageList.AddImage(Images_A.a_copyurl_cold);
				RalvobexImageList._CopyURLImageList.AddImage(Images_A.a_copyurl_hot);
				RalvobexImageList._CopyURLImageList.AddImage(Images_A.a_copyurl_dp);
				RalvobexImageList._CopyURLImageList.AddImage(Images_A.a_copyurl_dis);
			}
			return RalvobexImageList._CopyURLImageList;
		}
	
		public ZpImageButton()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// SupportsTransparentBackColor must be set before the ImageList setter assigns
			// Color.Transparent, because WinForms rejects a transparent BackColor otherwise.
			// DoubleBuffer with AllPaintingInWmPaint keeps the many Invalidate calls from
			// flickering, and Selectable lets the button take focus so the Return key reaches
			// OnKeyUp.
			SetStyle(ControlStyles.ResizeRedraw | ControlStyles.Selectable | ControlStyles.UserMouse | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer,true);
		}

		/// <summary>
		/// Called on every ButtomName assignment. Repeated calls reuse the cached static list
		/// rather than building a new one.
		/// </summary>
		private void CreateButton()
		{
			switch (_BottonName)
			{
				case ButtonType.Login:
					ImageList = GetLoginImageList();				
					break;
				case ButtonType.Cancel:
					ImageList = GetCancelButtonImageList();
					break;
				case ButtonType.AddContact:
					ImageList = GetAddContactImageList();
					break;
				case ButtonType.AddShare:
					ImageList = GetAddShareImageList();
					break;
				case ButtonType.CopyURL:
					ImageList = GetCopyURLImageList();
					break;
				case ButtonType.DeleteLink:
					ImageList = GetDeleteLinkImageList();
					break;
				case ButtonType.EditLink:
					ImageList = GetEditLinkImageList();
					break;
				case ButtonType.SendNotification:
					ImageList = GetSendNotificationImageList();
					break;

			}
		}

		/// <summary>
		/// Write-only, so callers cannot read back the list this button draws from.
		/// </summary>
		public RalvobexImageList ImageList
		{
			set
			{
				// A list whose ImageSize is 0 by 0 is ignored entirely, so the previous images,
				// size and state stay as they were.
				if(value.ImageSize != new Size(0,0)) //for all-0 exception catch
				{
					this.BackColor = Color.Transparent;
					_Images = value;
					// Only this branch redraws at once. Otherwise the new images appear on the
					// next paint.
					if (_State == States.Disable)
					{
						_State = States.Clod;
						this.Invalidate();
					}
					// Sizes the control to the images, so any size set earlier is overwritten each
					// time a list is accepted.
					base.Size = value.ImageSize;
				}
			}
		}

		/// <summary>
		/// The setter has a side effect: it loads that type's images and resizes the control
		/// through CreateButton.
		/// </summary>
		public ButtonType ButtomName
		{
			set
			{
				_BottonName = value;
				this.CreateButton();
			}

			get
			{
				return _BottonName;
			}
		}

		public bool Active
		{
			get {return _Active;}
			set 
			{
				_Active = value;
				if(_Active)
				{
					// Enabled is restored before the state goes back to Clod, so the button
					// repaints in its rest look.
					Enabled = value;					
					_State = States.Clod;
					Invalidate();
				}
				else
				{
					// Invalidates while still enabled and then disables. OnPaint uses image 3
					// whenever _Active is false, whatever _State holds.
					Invalidate();
					Enabled = value;				
				}
			}
		}
	
		/// <summary>
		/// Draws at the origin without scaling, which relies on the control having been sized to
		/// ImageSize by the ImageList setter.
		/// </summary>
		protected override void OnPaint(System.Windows.Forms.PaintEventArgs pe)
		{
			base.OnPaint (pe);
			if (_Images != null)
			{
				if (_Active)
				{
					switch (_State)
					{
						case States.Clod:
							// A focused button at rest shows the hot image, so keyboard focus
							// looks the same as mouse hover.
							if (Focused)
								pe.Graphics.DrawImage(_Images[1],new Point(0,0));
							else
								pe.Graphics.DrawImage(_Images[0],new Point(0,0));
							break;
						case States.Hot:
							pe.Graphics.DrawImage(_Images[1],new Point(0,0));
							break;						
						case States.Depress:
							pe.Graphics.DrawImage(_Images[2],new Point(0,0));
							break;
						case States.Disable:
							pe.Graphics.DrawImage(_Images[3],new Point(0,0));
							break;
					}
				}
				else
				{
					pe.Graphics.DrawImage(_Images[3],new Point(0,0));
				}
			}
		}

		/// <summary>
		/// Keeps the Hot state when the control still has focus, so the highlight stays after the
		/// pointer leaves a focused button.
		/// </summary>
		protected override void OnMouseLeave(EventArgs e)
		{
			if (_State != States.Disable)
			{
				if (!Focused)
				{
					_State = States.Clod;
				}
				Invalidate();
				base.OnMouseLeave (e);
			}
		}

		/// <summary>
		/// Each handler here does nothing, including the base call, while _State is Disable.
		/// </summary>
		protected override void OnMouseEnter(EventArgs e)
		{
			if (_State != States.Disable)
			{
				_State = States.Hot;
				Invalidate();
				base.OnMouseEnter (e);
			}
		}
		
		/// <summary>
		/// Returns to Hot rather than Clod because the pointer is normally still over the button
		/// when it is released.
		/// </summary>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			if (_State != States.Disable)
			{
				_State = States.Hot;
				Invalidate();
				base.OnMouseUp (e);
			}
		}

		/// <summary>
		/// Depress shows image 2 until MouseUp or MouseLeave changes the state.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			if (_State != States.Disable)
			{
				_State = States.Depress;
				Invalidate();
				base.OnMouseDown (e);
			}
		}
		
		/// <summary>
		/// Hot on focus pairs with the Clod branch in OnPaint, so a focused button stays
		/// highlighted.
		/// </summary>
		protected override void OnGotFocus(EventArgs e)
		{
			if (_State != States.Disable)
			{
				_State = States.Hot;
				Invalidate();
				base.OnGotFocus (e);
			}
		}
		
		/// <summary>
		/// Resets to Clod even if the pointer is still over the button.
		/// </summary>
		protected override void OnLostFocus(EventArgs e)
		{
			if (_State != States.Disable)
			{
				_State = States.Clod;
				Invalidate();
				base.OnLostFocus (e);
			}
		}

		/// <summary>
		/// Responds on key release rather than key press, so holding Return raises one Click only
		/// when the key is let go. The check does not look at _Active or _State.
		/// </summary>
		protected override void OnKeyUp(KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				OnClick(new System.EventArgs());
			}
			base.OnKeyUp(e);
		}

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
			this.components = new System.ComponentModel.Container();
		}
		#endregion
	}
}
