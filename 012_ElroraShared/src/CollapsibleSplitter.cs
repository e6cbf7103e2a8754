/*
 * Extends the Windows Forms Splitter with a gripper band at its centre. When a ControlToHide is
 * assigned, clicking the gripper hides or shows that control, and can also shrink or grow the
 * whole form by the control's size. OnPaint works out the gripper length (replacing the -1 auto
 * size), draws the hot-track fill, edge lines, direction arrows and a staggered dot pattern, and
 * stores that length in _resolvedGripperSize. OnMouseMove hit-tests against the stored length to
 * set the hot state and cursor, and OnClick then calls Collapse, which toggles the control's
 * visibility, re-lays out the parent or resizes the form, and raises CollapsedChanged. Collapsed
 * state is never stored; it is read from the control's Visible property, and a VisibleChanged
 * subscription keeps the painted arrows in step.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace Elrora.Shared
{
    /// <summary>
    /// CollapsibleSplitter
    /// </summary>
    public class CollapsibleSplitter : System.Windows.Forms.Splitter
    {
        #region Fields...
        /// <summary>
        /// True while the pointer is over the gripper band; OnMouseMove sets and clears it and
        /// OnMouseLeave clears it. It switches painting to hot-track colours and is what lets
        /// OnClick collapse or expand.
        /// </summary>
        private bool _hot;
        private bool _showBorder;
        private Border3DStyle _splitterBorder = Border3DStyle.RaisedOuter;
        /// <summary>
        /// The control whose visibility the splitter toggles; while it is null the splitter draws
        /// no arrows and never becomes hot.
        /// </summary>
        private Control _controlToHide;
        private Color _hotTrackColor = SystemColors.Highlight;
        private int _gripperSize = -1; // -1 indicates to calculate best size
        /// <summary>
        /// Gripper length used by the last paint or the last GripperSize assignment. OnMouseMove
        /// hit-tests with it, so with the auto size it stays 0 until the first paint, and a
        /// zero-size band never contains the pointer.
        /// </summary>
        private int _resolvedGripperSize;
        private bool _showArrows = true;
        private bool _collapseForm;
        private bool _showGripperBorder = true;
		#endregion

		#region Events...
		/// <summary>
		/// Raised at the end of every Collapse call that passes the design-mode and no-control
		/// checks, even when the control was already in the requested state.
		/// </summary>
		public event EventHandler CollapsedChanged;
		protected virtual void OnCollapsedChanged(EventArgs e)
		{
			if(CollapsedChanged != null)
				CollapsedChanged(this, e);
		}
		#endregion

		#region Constructor...
		public CollapsibleSplitter()
		{
			// Turning Opaque off and allowing a transparent BackColor lets the parent show
			// through; OnPaint has a separate colour branch for an alpha-0 background.
			SetStyle(ControlStyles.Opaque, false);
			// Double buffering with AllPaintingInWmPaint keeps the frequent hot-tracking
			// Invalidate calls from flickering, and ResizeRedraw repaints on resize because the
			// gripper is centred.
			SetStyle(ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
			
			// An 8-pixel thickness fits the 4-pixel arrows, which are centred by (Width - 4) / 2,
			// at x 2..6.
			this.Size = new Size( 8, 8 );
		}
		#endregion

		#region Splitter Overrides...

		/// <summary>
		/// Hides BorderStyle from the designer and discards any assignment, so the base border
		/// never changes; OnPaint draws the border itself through ShowBorder and SplitterBorder.
		/// </summary>
		[Browsable(false),EditorBrowsable(EditorBrowsableState.Never)]
		new public BorderStyle BorderStyle
		{
			get
			{
				return base.BorderStyle;
			}
			set
			{
				// prevent value being set
			}
		}
		#endregion

		#region Properties...

		[NotifyParentProperty(true), DefaultValue(Border3DStyle.RaisedOuter), Description("The style of the splitter border."), Category("Appearance")]
		public Border3DStyle SplitterBorder
		{
			get { return _splitterBorder; }
			set 
			{
				_splitterBorder=value;
				Invalidate();
			}
        }

        [Description("The ShowBorder value."), Category("Appearance"), DefaultValue(false), NotifyParentProperty(true)]
        public bool ShowBorder
        {
            get { return _showBorder; }
            set
            {
                _showBorder = value;
                Invalidate();
            }
        }

        [Description("The control to hide when the splitter is clicked."), Category("Behavior"), NotifyParentProperty(true)]
		public Control ControlToHide
		{
			get { return _controlToHide; }
			set 
			{
				// Assigning the same control again is a no-op, which keeps the VisibleChanged
				// handler from being attached twice.
				if(_controlToHide != value)
				{
					if(_controlToHide!=null)
					{
						// Detaches from the previous control so that control no longer repaints
						// this splitter.
						_controlToHide.VisibleChanged -= new EventHandler(_controlToHide_VisibleChanged);
					}
					_controlToHide=value;
					if(_controlToHide!=null)
						_controlToHide.VisibleChanged += new EventHandler(_controlToHide_VisibleChanged);
					Invalidate();
				}
			}
        }

        [Category("Appearance"), Description("Color to use when showing hot track effects."), NotifyParentProperty(true)]
        public Color HotTrackColor
        {
            get { return _hotTrackColor; }
            set { _hotTrackColor = value; }
        }

        /// <summary>
        /// Found by name by the Windows Forms designer, so ControlToHide is written to designer
        /// code only when a control is set.
        /// </summary>
        private bool ShouldSerializeControlToHide()
        {
            return (_controlToHide != null);
        }

        private void ResetControlToHide()
        {
            _controlToHide = null;
        }

        [Browsable(false)]
        public bool IsCollapsible
        {
            get { return (_controlToHide != null); }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public bool IsCollapsed
        {
            get
            {
                // Collapsed means "not Visible", whatever hid the control, so hiding the control
                // in other code also counts as collapsed.
                return (_controlToHide != null && !_controlToHide.Visible);
            }
            set
            {
                // With no control the assignment is silently dropped; otherwise it goes through
                // Collapse, which also ignores it in design mode.
                if (IsCollapsible)
                    Collapse(value);
            }
        }

        [Description("The size of the gripper for expand/collapse. When horizontal represents the width of the gripper and height when vertical."), Category("Appearance"), NotifyParentProperty(true), DefaultValue(-1)]
        public int GripperSize
        {
            get { return _gripperSize; }
            set
            {
                _gripperSize = value;
                // Copied at once so hit-testing matches the new size before the next paint;
                // OnPaint overwrites the copy and replaces -1 with the computed size.
                _resolvedGripperSize = value;
                Invalidate();

            }
        }

        [DefaultValue(true), Description("Indicates if the expand/collapse arrows are displayed when a control is associated."), Category("Appearance"), NotifyParentProperty(true)]
        public bool ShowArrows
        {
            get { return _showArrows; }
            set { _showArrows = value; }
        }

        [NotifyParentProperty(true), DefaultValue(false), Description("Indicates if the entire form should be reduced by the size of the control when collapsed."), Category("Appearance")]
        public bool CollapseForm
        {
            get { return _collapseForm; }
            set
            {
                _collapseForm = value;
                Invalidate();
            }
        }

        [Description("Indicates if a border is drawn arround the gripper."), Category("Appearance"), NotifyParentProperty(true), DefaultValue(true)]
        public bool ShowGripperBorder
        {
            get { return _showGripperBorder; }
            set
            {
                _showGripperBorder = value;
                Invalidate();
            }
        }

        private bool ShouldSerializeHotTrackColor()
        {
            // Serialized only when it differs from SystemColors.Highlight, the same colour
            // ResetHotTrackColor restores.
            return (_hotTrackColor != SystemColors.Highlight);
        }

        private void ResetHotTrackColor()
        {
            _hotTrackColor = SystemColors.Highlight;
        }
        #endregion

        #region Event handlers...
        private void _controlToHide_VisibleChanged(object sender, EventArgs e)
        {
            // Repaints so the arrow direction follows visibility changes made outside Collapse.
            Invalidate();
        }
        
        protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave (e);
			_hot=false;
			Invalidate();
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			// test if mouse pointer on the 3d dots...
			bool vert=(this.Dock==DockStyle.Left || this.Dock==DockStyle.Right);
			// Left empty when there is no control, so Contains fails and a plain splitter is never
			// hot.
			Rectangle ptArea=Rectangle.Empty;
			if(IsCollapsible)
			{
                if (vert)
                {
                    int offset = (this.Size.Width - 4) / 2;
                    // Vertical band: full width and _resolvedGripperSize tall, centred; for
                    // example Height 300 with size 75 gives y 112 to 187.
                    int middle = (this.Size.Height - _resolvedGripperSize) / 2;
                    ptArea = new Rectangle(0, middle, this.Width, _resolvedGripperSize);
                }
                else
                {
                    int offset = (this.Size.Width - _resolvedGripperSize) / 2;
                    int middle = (this.Size.Height - 4) / 2;
                    // Horizontal band: full height and _resolvedGripperSize wide, centred across
                    // the width.
                    ptArea = new Rectangle(offset, 0, _resolvedGripperSize, this.Height);
                }
			}
			if(ptArea.Contains(e.X, e.Y))
			{
				this.Cursor = Cursors.Arrow;
				// Invalidates only when the hot state changes, not on every mouse move.
				if(!_hot)
				{
					_hot=true;
					Invalidate();
				}
			}
			else
			{
				// The No cursor while collapsed matches OnMouseDown refusing to start a drag.
				if(IsCollapsible && IsCollapsed)
					this.Cursor=Cursors.No;
				else
                    this.Cursor = vert ? Cursors.VSplit : Cursors.HSplit;
				if(_hot)
				{
					_hot=false;
					Invalidate();
				}
			}
			base.OnMouseMove (e);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			// While collapsed, the base handler is skipped so the Splitter cannot begin resizing a
			// hidden control.
			if(IsCollapsed)
				return;
			base.OnMouseDown(e);
		}

		protected override void OnClick(EventArgs e)
		{
			// Acts only on a click inside the gripper. Passing Visible collapses a visible control
			// and expands a hidden one. base.OnClick is never called, so Click handlers on the
			// splitter are not invoked.
			if(_hot && IsCollapsible)
			{
				// expand/collpase
				Collapse(_controlToHide.Visible);
			}
        }

        #endregion

        #region Painting...
        protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g=e.Graphics;

			// Set the vertical flag
			bool vert=(this.Dock==DockStyle.Left || this.Dock==DockStyle.Right);

			// Calculate centering for border draw
			Rectangle splitter=ClientRectangle;
			// Stretching the rectangle 4 pixels past both ends pushes the border's end edges
			// outside the client area, so only the two long sides of the 3D border show.
			if(vert)
			{
				splitter.Y-=4;
				splitter.Height+=8;
			}
			else
			{
				splitter.X-=4;
				splitter.Width+=8;
			}

			if(_showBorder) 
				ControlPaint.DrawBorder3D(g,splitter,_splitterBorder);

            int gripperSize = _gripperSize;
			if(gripperSize == -1)
			{
			    int splitterSize = vert ? this.Size.Height : this.Size.Width;
                // Auto size is a quarter of the splitter's length; for example a 300-pixel-tall
                // vertical splitter gets 75.
                gripperSize = splitterSize / 4;
                if (gripperSize < 50 && splitterSize > 200)
                    gripperSize = 50;
			}
            // Stored so OnMouseMove hit-tests exactly the band drawn here.
            _resolvedGripperSize = gripperSize;

            // Hot=Hot Tracking colors are in effect (mouse is hovering)
            // Draw the correct color signaling dots
            Color hotColor = Color.FromArgb(255, _hotTrackColor);
            Color backColor = this.BackColor;
            Color light, dark, darkDark; //colours for shading

            // Colours are tried in this order: hot tracking wins, then a fully transparent
            // background, then the two system colours, then shades derived from BackColor.
            if (_hot)
            {
                light = ControlPaint.LightLight(hotColor);
                dark = ControlPaint.Dark(hotColor, 0.1f);
                darkDark = ControlPaint.Dark(hotColor, .5f);
            }
            else if (backColor.A == 0)
            {
                // try and find a suitable colour that fits on any type of background
                light = Color.FromArgb(128, Color.White);
                // Translucent white and black stay visible over both light and dark parents.
                dark = Color.FromArgb(32, Color.Black);
                darkDark = Color.FromArgb(64, Color.Black);
            }
            else if (backColor == SystemColors.ButtonFace)
            {
                light = SystemColors.ButtonHighlight;
                dark = SystemColors.ButtonShadow;
                darkDark = dark;
            }
            else if (backColor == SystemColors.Control)
            {
                light = SystemColors.ControlLightLight;
                dark = SystemColors.ControlDark;
                darkDark = SystemColors.ControlDarkDark;
            }
            else
            {
                light = ControlPaint.LightLight(backColor);
                dark = ControlPaint.Dark(backColor, .05f);
                darkDark = ControlPaint.Dark(backColor, .3f);
            }

            using (Pen penLight = new Pen(light, -1f))
            using (Pen penDark = new Pen(dark, -1f))
            using (Pen penDarkDark = new Pen(darkDark, -1f))
            using (SolidBrush brushDark = new SolidBrush(dark))
            using (SolidBrush brushLight = new SolidBrush(light))
            {
                Rectangle area;

                if (vert)
                {
                    // calculate 3 dots y start
                    int offset = (this.Size.Width - 4) / 2;
                    // middle is the top edge of the gripper band; offset centres the 4-pixel-wide
                    // arrows across the thickness.
                    int middle = (this.Size.Height - gripperSize) / 2;

                    if (_hot)
                    {
                        using (SolidBrush brush = new SolidBrush(hotColor))
                            g.FillRectangle(brush, 0, middle, Width, gripperSize);
                    }

                    if (_showGripperBorder)
                    {
                        // draw a border all round the gripper...
                        g.DrawLine(penDark, 0, middle, Width, middle);
                        // A dark line and a light line one pixel apart etch each end of the band;
                        // the bottom pair is reversed so both ends look recessed the same way.
                        g.DrawLine(penLight, 0, middle + 1, Width, middle + 1);

                        g.DrawLine(penLight, 0, middle + gripperSize, Width, middle + gripperSize);
                        g.DrawLine(penDark, 0, middle + gripperSize - 1, Width, middle + gripperSize - 1);
                    }


                    if (IsCollapsible)
                    {
                        // draw the arrows indicating the collapsorableness
                        gripperSize -= 32;
                        // Reserves 16 pixels at each end for the arrows before the dots are
                        // placed; for example size 75 at 112 becomes 43 at 128.
                        middle += 16;

                        bool arrowDirection = (this.Dock == DockStyle.Left);
                        if (IsCollapsed) arrowDirection = !arrowDirection;
                        if (_collapseForm) arrowDirection = !arrowDirection;
                        // True puts both arrow tips at x = offset, pointing left; false points
                        // them right. The value starts true for Dock Left and is flipped once when
                        // collapsed and once for CollapseForm. So Left, expanded, without
                        // CollapseForm points left, and collapsing turns it right.
                        if (arrowDirection)
                        {
                            Point[] ptsArrow1 = {
                                new Point(offset, middle-8),
                                new Point(offset+4, middle-4),
                                new Point(offset+4, middle-12),
                                };
                            g.FillPolygon(brushDark, ptsArrow1);
                            Point[] ptsArrow2 = {
                                new Point(offset, middle + gripperSize + 8),
                                new Point(offset+4, middle + gripperSize + 4),
                                new Point(offset+4, middle + gripperSize + 12),
                                };
                            g.FillPolygon(brushDark, ptsArrow2);
                        }
                        else
                        {
                            Point[] ptsArrow1 = {
                                new Point(offset, middle - 12),
                                new Point(offset+4, middle-8),
                                new Point(offset, middle - 4),
                                };
                            g.FillPolygon(brushDark, ptsArrow1);

                            Point[] ptsArrow2 = {
                                new Point(offset, middle + gripperSize + 12),
                                new Point(offset+4, middle + gripperSize + 8),
                                new Point(offset, middle + gripperSize + 4),
                                };
                            g.FillPolygon(brushDark, ptsArrow2);
                        }
                    }
                    else
                    {
                        // Without arrows only a 4-pixel margin is kept at each end.
                        gripperSize -= 8;
                        middle += 4;
                    }
                    // calculate the client area for the 3 dots
                    area = new Rectangle(1, middle, Width - 2, middle + gripperSize);
                }
                else
                {
                    // calculate 3 dots x start
                    int offset = (this.Size.Width - gripperSize) / 2;
                    // middle is the top of the 4-pixel-tall arrows, centred across the thickness;
                    // offset is the gripper's left edge.
                    int middle = (this.Size.Height - 4) / 2;

                    if (_hot)
                    {
                        using (SolidBrush brush = new SolidBrush(hotColor))
                            g.FillRectangle(brush, offset, 0, gripperSize, Height);
                    }

                    if (_showGripperBorder)
                    {
                        // draw a border all round the gripper...
                        g.DrawLine(penDarkDark, offset, 0, offset, Height);
                        g.DrawLine(penLight, offset + 1, 0, offset + 1, Height);

                        g.DrawLine(penLight, offset + gripperSize, 0, offset + gripperSize, Height);
                        // Same etched edges at the left and right ends, using the darkest shade.
                        g.DrawLine(penDarkDark, offset + gripperSize - 1, 0, offset + gripperSize - 1, Height);
                    }

                    if (IsCollapsible)
                    {
                        // paint down the arrows showing this control is collapsible...
                        gripperSize -= 32;
                        // Reserves 16 pixels at each end for the arrows.
                        offset += 16;
                        bool arrowDirection = (this.Dock == DockStyle.Top);
                        if (IsCollapsed) arrowDirection = !arrowDirection;
                        else if (_controlToHide != null && _controlToHide.Dock == DockStyle.Fill) arrowDirection = !arrowDirection;
                        if (_collapseForm) arrowDirection = !arrowDirection;
                        // True puts the arrow apex at y = middle, pointing up; false points down.
                        // The value starts true for Dock Top. Being collapsed flips it; only when
                        // expanded, a Fill-docked control flips it instead. CollapseForm flips it
                        // again. For example Dock Bottom, expanded, control not Fill gives false,
                        // pointing down.
                        if (arrowDirection)
                        {
                            Point[] ptsArrow1 = {
                                new Point(offset - 12, middle+4),
                                new Point(offset-8, middle),
                                new Point(offset - 4, middle+4),
                                };
                            g.FillPolygon(brushDark, ptsArrow1);
                            Point[] ptsArrow2 = {
                                new Point(offset + gripperSize + 12, middle+4),
                                new Point(offset+gripperSize + 8, middle),
                                new Point(offset + gripperSize + 4, middle+4),
                                };
                            g.FillPolygon(brushDark, ptsArrow2);
                        }
                        else
                        {
                            Point[] ptsArrow1 = {
                                new Point(offset - 12, middle),
                                new Point(offset-8, middle + 4),
                                new Point(offset - 4, middle),
                                };
                            g.FillPolygon(brushDark, ptsArrow1);
                            Point[] ptsArrow2 = {
                                new Point(offset + gripperSize + 12, middle),
                                new Point(offset+gripperSize + 8, middle + 4),
                                new Point(offset+gripperSize  + 4, middle ),
                                };
                            g.FillPolygon(brushDark, ptsArrow2);
                        }
                    }
                    else
                    {
                        gripperSize -= 8;
                        // Without arrows only a 4-pixel margin is kept at each end.
                        offset += 4;
                    }
                    // calculate client area for the 3 dots
                    area = new Rectangle(offset, 0, offset + gripperSize, Height);
                }
                // The dot area stores its far edges, not its size, in Width and Height, and the
                // loops below run up to them. With the vertical numbers above (Width 8), x runs 1
                // to 6 and y runs 128 to 171.
                int s = 0;

                // Rows step by 3 pixels (width) and dots within a row by 4 (height); the names do
                // not match the axes they are used on.
                int width = vert ? 3 : 3;
                int height = vert ? 4 : 4;

                Brush sbrushLight = brushLight;
                Brush sbrushDark = brushDark;

                for (int yf = area.Y; yf < area.Height - 3; yf += width)
                {
                    for (int xf = area.X; xf < area.Width; xf += height)
                    {
                        // Draws a dot only if it fits before the far edge. On an 8-wide vertical
                        // splitter, rows with s 0 get a dot at x 1 only (5 + 3 exceeds 6), and
                        // rows with s 2 get one at x 3.
                        if (xf + s + 3 <= area.Width)
                        {
                            // draw 3 dots one at a time...
                            g.FillEllipse(sbrushLight, xf + s + 1, yf + 1, 3, 3);
                            // The light dot, shifted 1,1, is drawn first and the dark dot over it,
                            // leaving a highlight at the lower right for a raised look.
                            g.FillEllipse(sbrushDark, xf + s, yf, 3, 3);
                        }
                    }
                    // Alternating the shift between 0 and 2 staggers neighbouring rows.
                    if (s == 0) s = 2;
                    else s = 0;
                }
            }
		}
        #endregion

        #region Methods...
        /// <summary>
		/// Collapse the attached control
		/// </summary>
		public void Collapse(bool collapse)
		{
			// leave if inside designer
			if(this.DesignMode)return;

			// No control means nothing to toggle.
			if(!IsCollapsible)
				return;

            // A synthetic mouse-up runs the Splitter's mouse-up handling, so any drag in progress
            // ends before the layout changes under it.
            OnMouseUp(new MouseEventArgs(MouseButtons, 0, MousePosition.X, MousePosition.Y, 0));

			bool vert=(this.Dock==DockStyle.Left || this.Dock==DockStyle.Right);

			if (_collapseForm)
			{
				// FindForm can return null, in which case only the visibility changes.
				Form frm=_controlToHide.FindForm();
				
                // Visibility changes before the form is resized.
                _controlToHide.Visible = !collapse;

				// collpase whole form, not just the panel
				if (frm != null && frm.WindowState == FormWindowState.Normal)
				{
					// Left or Right docking adjusts the form's Width, otherwise its Height, by the
					// control's size. For example, collapsing a 200-wide control takes a 900-wide
					// form to 700, and expanding adds it back. Maximized or minimized forms are
					// not resized.
					if(vert)
						 frm.Width += _controlToHide.Width * (collapse ? -1 : 1);
					else frm.Height += _controlToHide.Height * (collapse ? -1 : 1);
				}
			}
			else
			{
                _controlToHide.Visible = !collapse;
                // Forces the parent to lay out now so docked siblings move into or out of the
                // freed space.
                if(this.Parent!=null)
                    this.Parent.PerformLayout();
            }

			// Raised only after visibility and layout have changed, so handlers see the new state.
			OnCollapsedChanged(EventArgs.Empty);
		}
		#endregion
	}
}
