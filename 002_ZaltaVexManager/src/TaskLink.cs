/*
 * A transparent panel pairing a left-docked 24x16 picture with a drop-shadowed label that fills
 * the rest; Text and Image read and write those children directly.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Elrora.Shared;

namespace ZaltaVex.Manager
{
	public class TaskLink : BufferedPanel
	{
		public TaskLink()
		{
			_label = new ShadowLabel();
			_label.BackColor = Color.Transparent;
			_label.Dock = DockStyle.Fill;
			_label.TextAlign = ContentAlignment.TopLeft;
			_label.DropShadow.Size = 2;
			_label.DropShadow.OffsetX = 1;
			_label.DropShadow.OffsetY = 1;
			_label.Font = new Font(this.Font.FontFamily, 11);
			this.Controls.Add(_label);
			// Adding the label before the left-docked picture lets the fill lay out in the space
			// the picture leaves.
			_pictureBox = new BufferedPictureBox();
			_pictureBox.BackColor = Color.Transparent;
			_pictureBox.Size = new Size(24, 16);
			_pictureBox.Dock = DockStyle.Left;
			this.Controls.Add(_pictureBox);
			this.BackColor = Color.Transparent;
		}

		private PictureBox _pictureBox;
		public PictureBox PictureBox
		{
			get { return _pictureBox; }
		}

		private ShadowLabel _label;
		public Label Label
		{
			get { return _label; }
		}

		public Image Image
		{
			get { return _pictureBox.Image; }
			set { _pictureBox.Image = value; }
		}

		public override string Text
		{
			get { return _label.Text; }
			set { _label.Text = value; }
		}

		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			// Passes focus straight on to the next tab-stop control inside the panel, wrapping
			// around.
			this.SelectNextControl(this, true, true, false, true);
		}

		public override Size GetPreferredSize(Size proposedSize)
		{
			// Width adds the picture's fixed 24 to the label's: a label wanting 100x20 gives
			// 124x20.
			Size labelSize = _label.GetPreferredSize(proposedSize);
			labelSize.Width += _pictureBox.Width;
			return labelSize;
		}
	}
}
