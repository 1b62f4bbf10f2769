/*
 * Provides an integer input that pairs a NumericUpDown with a drawn horizontal slider to its
 * right, kept in step both ways. The NumericUpDown holds the value and its limits; whenever its
 * value changes, MoveThumbPosition reloads spos and maps it onto the track to place the thumb, and
 * ValueChanged is raised. Mouse clicks and drags work the other way, turning a pixel position into
 * a value and writing it back to the NumericUpDown. OnClientSizeChanged must lay out the slider,
 * track and thumb rectangles before the mapping gives sensible positions.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using System.Drawing;

namespace BrameRel.Control
{
    /// <summary>
    /// 数値入力用のスライダーコントロール
    /// </summary>
    public partial class SliderBox : UserControl
    {
        //位置入力
        public int Value {
            get {
               return spos; 
            }
            set {
                // Out-of-range input is clamped rather than rejected: with limits 0 and 100,
                // setting 150 stores 100.
                spos = value;
                if(Minimum > spos){
                    spos = Minimum;
                }else if(Maximum < spos){
                    spos = Maximum;
                }
                // Assigning the NumericUpDown raises its ValueChanged when the value changes,
                // which runs numPos_ValueChanged and notifies listeners.
                numPos.Value = spos;
                MoveThumbPosition();
            }
        }
        /// <summary>
        /// カーソルキー、マウスホイールでの数値移動するステップ
        /// </summary>
        public int SliderStep {
            get {
                return step;
            }
            set {
                // Stored without checks; OnMouseDown adds or subtracts it once per click beside
                // the thumb.
                step = value;
            }
        }
        /// <summary>
        /// 入力の下限値
        /// </summary>
        public int Minimum {
            get {
                return (int)numPos.Minimum;
            }
            set {
                // The limits live only in the NumericUpDown, so the thumb is re-placed against the
                // new range.
                numPos.Minimum = value;
                MoveThumbPosition();
            }
        }
        /// <summary>
        /// 入力の上限値
        /// </summary>
        public int Maximum {
            get {
                return (int)numPos.Maximum;
            }
            set {
                numPos.Maximum = value;
                MoveThumbPosition();
            }
        }

        /// <summary>
        /// 数値が変更されたときに発生します
        /// </summary>
        public event EventHandler ValueChanged;
        
        /// <summary>
        /// Mirrors numPos.Value; MoveThumbPosition reloads it from there each time it runs.
        /// </summary>
        private int spos;
        private int step = 10;
        //スライダー位置情報
        private Rectangle slider_rc = new Rectangle();
        //スライダトラック情報
        private Rectangle track_rc = new Rectangle();
        //サム位置情報
        private Rectangle thumb_rc = new Rectangle();
        private TrackBarThumbState thumbstate = TrackBarThumbState.Normal;
        /// <summary>
        /// True while the thumb is being dragged; OnMouseMove tracks the mouse only while it is
        /// set.
        /// </summary>
        private bool thumbclicked = false;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SliderBox()
        {
            InitializeComponent();
        }

        /// <summary>
        /// サイズ変更時に内部状態を変更します
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClientSizeChanged(EventArgs e)
        {
            base.OnClientSizeChanged(e);
            Graphics g = CreateGraphics();
            // The slider fills the width right of the NumericUpDown after a 5 pixel gap, leaving 1
            // pixel at the edge: with Width 131 and numPos.Right 50 it spans X 55 to 130.
            slider_rc.X = numPos.Right + 5;
            slider_rc.Width = Width - slider_rc.Left - 1;
            slider_rc.Y = numPos.Top;
            slider_rc.Height = numPos.Height;
            if (TrackBarRenderer.IsSupported)
            {
                thumb_rc.Size = TrackBarRenderer.GetTopPointingThumbSize(g, TrackBarThumbState.Normal);
            }
            else
            {
                // Without visual styles the thumb is 8 pixels wide and 4 pixels shorter than the
                // slider.
                thumb_rc.Size = new Size(8, (slider_rc.Height - 4));
            }
            int dec_width = thumb_rc.Size.Width / 2;
            // The track is inset by half a thumb width on each side so the thumb's centre can
            // reach both ends: with an 8 pixel thumb it starts at 59 and is 67 wide.
            track_rc.X = slider_rc.X + dec_width;
            track_rc.Width = slider_rc.Right - track_rc.X - dec_width;
            track_rc.Height = 4;
            track_rc.Y = slider_rc.Top + (slider_rc.Height - track_rc.Height) / 2;
            // Placing the thumb only needs the track, so it runs before the thumb's vertical
            // centring below.
            MoveThumbPosition();
            thumb_rc.Y = slider_rc.Top + (slider_rc.Height - thumb_rc.Height) / 2;
            g.Dispose();
        }
        /// <summary>
        /// フォーカスを受け取ったときに呼ばれます
        /// </summary>
        /// <param name="e"></param>
        protected override void OnEnter(EventArgs e)
        {
            thumbstate = TrackBarThumbState.Hot;
            Invalidate();
        }
        /// <summary>
        /// フォーカスを失ったときに呼ばれます
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLeave(EventArgs e)
        {
            thumbstate = TrackBarThumbState.Normal;
            Invalidate();
        }
        /// <summary>
        /// マウスのボタンが押されたときに呼ばれます
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (thumb_rc.Contains(e.Location))
            {
                thumbclicked = true;
                thumbstate = TrackBarThumbState.Pressed;
            }
            else if (slider_rc.Contains(e.Location))
            {
                thumbstate = TrackBarThumbState.Hot;
                // Compares the click with the thumb's centre: a click to the right steps up, to
                // the left steps down, and exactly on the centre starts a drag.
                int mousex = thumb_rc.X + thumb_rc.Width / 2;
                if (mousex < e.X)
                {
                    Value += step;
                }
                else if (mousex > e.X)
                {
                    Value -= step;
                }
                else
                {
                    thumbstate = TrackBarThumbState.Pressed;
                    thumbclicked = true;
                }
                // Raised for any click inside the slider area, including the centre case where the
                // value is unchanged.
                if (ValueChanged != null)
                {
                    ValueChanged(this, e);
                }
            }
            Invalidate();
        }
        /// <summary>
        /// マウスが移動されたときに呼ばれます
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (thumbclicked)
            {
                int mousex = e.X;
                // The mouse x is clamped to the track so the thumb cannot leave it.
                if (mousex < track_rc.Left)
                {
                    mousex = track_rc.Left;
                }
                else if (mousex > track_rc.Right)
                {
                    mousex = track_rc.Right;
                }
                thumb_rc.X = mousex - thumb_rc.Width / 2;
                mousex = mousex - track_rc.Left;
                float f = (float)(Maximum - Minimum) / track_rc.Width;
                // Maps the offset back to a value with rounding: range 0 to 100 on a 67 pixel
                // track and offset 33 give 1.4925 * 33 + 0.5, truncated to 49.
                spos = (int)(f * mousex + 0.5f) + Minimum;
                numPos.Value = spos;
            }
            Invalidate();
        }
        /// <summary>
        /// マウスのボタンが離されたときに呼ばれます
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (thumbclicked)
            {
                // The thumb returns to Hot only if released strictly between the track's left edge
                // and its right edge minus one thumb width; elsewhere it stays Pressed, though
                // dragging ends either way.
                if (e.Location.X > track_rc.X)
                {
                    if (e.Location.X < (track_rc.Right - thumb_rc.Width))
                    {
                        thumbclicked = false;
                        thumbstate = TrackBarThumbState.Hot;
                        Invalidate();
                    }
                }
                thumbclicked = false;
            }
        }
        /// <summary>
        /// コントロールが描画されるときに呼ばれます
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            if (TrackBarRenderer.IsSupported)
            {
                TrackBarRenderer.DrawHorizontalTrack(g, track_rc);
                TrackBarRenderer.DrawBottomPointingThumb(g, thumb_rc, thumbstate);
            }
            else
            {
                ControlPaint.DrawBorder(g, track_rc, SystemColors.Control, ButtonBorderStyle.Inset);
                // The fallback thumb is always drawn as a normal button, so thumbstate has no
                // visible effect here.
                ControlPaint.DrawButton(g, thumb_rc, System.Windows.Forms.ButtonState.Normal);
            }
        }
        /// <summary>
        /// Valueプロパティの値をもとにスライダのサム位置を移動します
        /// </summary>
        private void MoveThumbPosition()
        {
            spos = (int)numPos.Value;
            // Scales the value's offset from Minimum to track pixels with rounding: range 0 to
            // 100, track 67 wide at 59, thumb 8 wide and value 50 give z = 34 and thumb X = 89.
            float f = (float)track_rc.Width / (Maximum - Minimum);
            int z = (int)(f * (spos - Minimum) + 0.5f);
            thumb_rc.X = z + track_rc.Left - thumb_rc.Width / 2;
            Invalidate();
        }
        /// <summary>
        /// 数値が変更されたら呼ばれます
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void numPos_ValueChanged(object sender, EventArgs e)
        {
            // Re-places the thumb before notifying, so handlers that read Value see it already in
            // position.
            MoveThumbPosition();
            if (ValueChanged != null)
            {
                ValueChanged(this, e);
            }
        }
    }
}
