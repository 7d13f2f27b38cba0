/*
 * Holds the configuration byte block that the form shares, and the controls that edit values in
 * it. BufferBlock stores numbers little-endian at byte offsets. ExComboBox, ExTextBox and
 * ExTextBoxFloat each pair a label with an editor and load their value through CfgDataRead.
 * Between the stored number and what the user sees, they convert a list position, a decimal-point
 * scale or a mantissa and exponent. ExComboBox and ExTextBox store the value back through
 * CfgDataWrite in ValueWrite, and the text boxes' InitValueRead raises the static CfgDataInValid
 * flag when a loaded value is out of range. The button classes add a state bar, calibration fields
 * and press-duration behaviour, raising Click from mouse-up.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using System.Timers;
using System.Resources;
using System.Windows.Forms.DataVisualization.Charting;
using System.IO.Ports;
using System.Management;

namespace DPM
{
    public partial class FormMain : Form
    {
        /// <summary>
        /// One block for the whole process, shared by every FormMain instance because it is static;
        /// it starts out zero-filled.
        /// </summary>
        private static BufferBlock menu_config_block = new BufferBlock(menu_config_block_byte_size);
        /// <summary>
        /// Set true by ExTextBox.InitValueRead and ExTextBoxFloat.InitValueRead when a loaded value
        /// lies outside its limits; nothing in this code sets it back to false.
        /// </summary>
        public static bool CfgDataInValid = false;

        /// <summary>
        /// Byte array with typed accessors at byte offsets. Multi-byte integers are little-endian,
        /// so Set(0, (UInt16)0x1234) stores 0x34 then 0x12. Offsets are not checked beyond the
        /// array's own bounds, so an access that runs past the end throws IndexOutOfRangeException.
        /// </summary>
        class BufferBlock
        {
            byte[] m_buffer;

            /// <summary>
            /// Wraps the given array itself, not a copy, so later Set calls change the caller's
            /// array; anything other than a byte[] throws InvalidCastException here.
            /// </summary>
            public BufferBlock(object buffer)
            {
                this.m_buffer = (byte[])buffer;
            }

            public BufferBlock(int BufferByteSize)
            {
                this.m_buffer = new byte[BufferByteSize];
            }

            /// <summary>
            /// Fills every byte with Default, for blocks whose unset value is not zero.
            /// </summary>
            public BufferBlock(int BufferByteSize, byte Default)
            {
                this.m_buffer = new byte[BufferByteSize];
                for (int i = 0; i < BufferByteSize; i++)
                {
                    this.m_buffer[i] = Default;
                }
            }

            public void Get(int Offset, out byte Value)
            {
                Value = this.m_buffer[Offset];
            }

            public void Get(int Offset, out sbyte Value)
            {
                Value = (sbyte)this.m_buffer[Offset];
            }

            /// <summary>
            /// Loads the high byte first, then shifts it up and ORs in the low byte: bytes 0x34,
            /// 0x12 at Offset give 0x1234.
            /// </summary>
            public void Get(int Offset, out UInt16 Value)
            {
                Value = this.m_buffer[Offset + 1];
                Value = (UInt16)(Value << 8 | this.m_buffer[Offset]);
            }

            /// <summary>
            /// The shift and OR run in int and the cast keeps the low 16 bits, so a high byte of
            /// 0xFF makes the result negative: bytes 0xFE, 0xFF give -2.
            /// </summary>
            public void Get(int Offset, out Int16 Value)
            {
                Value = this.m_buffer[Offset + 1];
                Value = (Int16)(Value << 8 | this.m_buffer[Offset]);
            }

            public void Get(int Offset, out UInt32 Value)
            {
                Value = this.m_buffer[Offset + 3];
                // Four bytes, lowest first: 0x78, 0x56, 0x34, 0x12 give 0x12345678.
                Value = Value << 24 | (UInt32)this.m_buffer[Offset + 2] << 16 | (UInt32)this.m_buffer[Offset + 1] << 8 | this.m_buffer[Offset];
            }

            public void Get(int Offset, out Int32 Value)
            {
                Value = this.m_buffer[Offset + 3];
                // The top byte is shifted by 24 in int arithmetic, so a top byte of 0x80 or more
                // yields a negative value without a cast.
                Value = Value << 24 | this.m_buffer[Offset + 2] << 16 | this.m_buffer[Offset + 1] << 8 | this.m_buffer[Offset];
            }

            public void Get(int Offset, out float Value)
            {
                // BitConverter reads in the host's byte order; on a little-endian host that
                // matches the integer accessors and Set(int, float).
                Value = BitConverter.ToSingle(this.m_buffer, Offset);
            }

            /// <summary>
            /// Copies Length bytes into Buffer starting at Buffer[0]; Buffer must hold at least
            /// Length bytes.
            /// </summary>
            public void Get(int Offset, ref byte[] Buffer, int Length)
            {
                for (int i = 0; i < Length; i++)
                {
                    Buffer[i] = this.m_buffer[Offset + i];
                }
            }

            public void Set(int Offset, byte Value)
            {
                this.m_buffer[Offset] = Value;
            }

            public void Set(int Offset, sbyte Value)
            {
                this.m_buffer[Offset] = (byte)Value;
            }

            /// <summary>
            /// Low byte first, the mirror of the UInt16 Get, so a Set followed by a Get returns the
            /// same value: 0x1234 at offset 10 puts 0x34 in [10] and 0x12 in [11].
            /// </summary>
            public void Set(int Offset, UInt16 Value)
            {
                this.m_buffer[Offset] = (byte)Value;
                this.m_buffer[Offset + 1] = (byte)(Value >> 8);
            }

            /// <summary>
            /// The casts keep the two's-complement bytes: -2 is stored as 0xFE, 0xFF, which
            /// Get(int, out Int16) reads back as -2.
            /// </summary>
            public void Set(int Offset, Int16 Value)
            {
                this.m_buffer[Offset] = (byte)Value;
                this.m_buffer[Offset + 1] = (byte)(Value >> 8);
            }

            public void Set(int Offset, UInt32 Value)
            {
                this.m_buffer[Offset] = (byte)Value;
                this.m_buffer[Offset + 1] = (byte)(Value >> 8);
                this.m_buffer[Offset + 2] = (byte)(Value >> 16);
                this.m_buffer[Offset + 3] = (byte)(Value >> 24);
            }

            public void Set(int Offset, Int32 Value)
            {
                this.m_buffer[Offset] = (byte)Value;
                this.m_buffer[Offset + 1] = (byte)(Value >> 8);
                this.m_buffer[Offset + 2] = (byte)(Value >> 16);
                this.m_buffer[Offset + 3] = (byte)(Value >> 24);
            }

            public void Set(int Offset, float Value)
            {
                // Writes the four bytes BitConverter produces, in host order, which is the inverse
                // of Get(int, out float).
                byte[] bytes = BitConverter.GetBytes(Value);
                for (int i = 0; i < bytes.Length; i++)
                {
                    this.m_buffer[Offset + i] = bytes[i];
                }
            }

            /// <summary>
            /// Copies Buffer[0..Length-1] into the block from Offset on.
            /// </summary>
            public void Set(int Offset, byte[] Buffer, int Length)
            {
                for (int i = 0; i < Length; i++)
                {
                    this.m_buffer[Offset + i] = Buffer[i];
                }
            }
        }

        /// <summary>
        /// Button that draws a horizontal bar near its bottom edge, coloured _colorON while active
        /// and _colorOFF otherwise. With _toggle true every click flips the state. With it false,
        /// clicks leave the state alone, and only SetStateActive, SetStateIdle or ActiveState
        /// change it.
        /// </summary>
        public class SwitchButton : System.Windows.Forms.Button
        {
            const int _barMarginX = 8;   // right and left margins
            bool _active;                // active state (when true the bar is colored)
            int _barMarginY = 3;       // top bar margin
            int _barHeight = 5;         // bar height

            public bool _toggle = true;
            Color _colorON = Color.Green; // bar color when active
            Color _colorOFF = Color.Gray;  // bar color when idle

            public SwitchButton() { }

            public SwitchButton(bool AutoToggle)
            {
                this._toggle = AutoToggle;
            }

            protected override void OnClick(EventArgs e)
            {
                // XOR with false leaves _active unchanged. The state flips before base.OnClick, so
                // Click handlers already see the new ActiveState.
                _active ^= _toggle; // XOR state with toggle mode
                base.OnClick(e);
                Invalidate(); // refresh the control surface
            }

            protected override void OnPaint(PaintEventArgs pevent)
            {
                base.OnPaint(pevent);
                int pX1 = _barMarginX;
                // The bar line is _barHeight + _barMarginY above the bottom edge: on a
                // 40-pixel-high button with the defaults it runs at y = 32 from x = 8 to width −
                // 8. The pen is centred on that line, so the 5-pixel bar spans roughly y 30 to 34.
                int pY1 = this.Size.Height - _barHeight - _barMarginY;
                int pX2 = this.Size.Width - _barMarginX;
                int pY2 = this.Size.Height - _barHeight - _barMarginY;

                System.Drawing.Pen drawingPen = new Pen(_active ? _colorON : _colorOFF);
                drawingPen.Width = _barHeight;
                pevent.Graphics.DrawLine(drawingPen, pX1, pY1, pX2, pY2);
                drawingPen.Dispose();
            }

            public void SetStateActive()
            {
                _active = true;
                Invalidate();
            }

            public void SetStateIdle()
            {
                _active = false;
                Invalidate();
            }

            public int BarMarginY 
            { 
                get { return _barMarginY; }
                // Unlike BarHeight and ActiveState, this setter repaints at once.
                set { _barMarginY = value; Invalidate(); }
            }

            public int BarHeight
            {
                get { return _barHeight; }
                // No repaint here; the new height shows at the next paint or after ReDraw.
                set { _barHeight = value; }
            }

            public bool ActiveState
            {
                get { return _active; }
                // Setting this does not repaint; SetStateActive and SetStateIdle do, or call
                // ReDraw afterwards.
                set { _active = value; }
            }

            public void ReDraw()
            {
                Invalidate();
            }
        }

        /// <summary>
        /// SwitchButton that also stores a channel id, a calibration mode, a calibration command
        /// and an icon name; this class itself never reads them.
        /// </summary>
        public class MyButton : SwitchButton
        {
            ushort m_ChannelID;
            ushort m_CalibMode;
            ushort m_CalibCmd;
            string m_IconName = "";

            public MyButton() 
            {
            }

            public string IconName
            { 
                get { return m_IconName; }
                set { m_IconName = value; }
            }

            public ushort ChannelID
            {
                get { return m_ChannelID; }
                set { m_ChannelID = value; }
            }

            public ushort CalibMode
            {
                get { return m_CalibMode; }
                set { m_CalibMode = value; }
            }

            public ushort CalibCmd
            {
                get { return m_CalibCmd; }
                set { m_CalibCmd = value; }
            }
        }

        /// <summary>
        /// One calibration entry. Item2 and Unit2 describe a second quantity, marked by
        /// CalibQuantityX2, and DecimalPosition is kept with the entry.
        /// </summary>
        private struct CalibMode
        {
            public string label;
            public string icon;
            public ushort id;
            public ushort cmd;
            public ushort mode;
            public string CalibTitle;
            public string CalibItem1;
            public string CalibItem2;
            public string CalibUnit1;
            public string CalibUnit2;
            public bool CalibQuantityX2;
            public int DecimalPosition;      //UI display decimal position.

            /// <summary>
            /// The parameter order is Item1, Unit1, Quantity2, Item2, Unit2, which differs from the
            /// field order. Swapping two string arguments still compiles, so check positions when
            /// adding entries.
            /// </summary>
            public CalibMode(string label, string icon, ushort id, ushort cmd, ushort mode, string Title, string Item1, string Unit1, bool Quantity2, string Item2, string Unit2, int DP)
            {
                this.label = label;
                this.icon = icon;
                this.id = id;
                this.cmd = cmd;
                this.mode = mode;
                this.CalibTitle = Title;
                this.CalibItem1 = Item1;
                this.CalibUnit1 = Unit1;
                this.CalibQuantityX2 = Quantity2;
                this.CalibItem2 = Item2;
                this.CalibUnit2 = Unit2;
                this.DecimalPosition = DP;
            }
        }

        /// <summary>
        /// Button that tells a short click from a long press. Pressing starts a one-shot 2000 ms
        /// timer. If the timer fires while the button is still held, the text gets the "Reset "
        /// prefix as a cue. On release, Click is raised with HoldClick telling whether the press
        /// lasted over 1900 ms.
        /// </summary>
        public class PressButton : System.Windows.Forms.Button
        {
            const int HoldClickTimeMs = 2000;
            const int TaskDelayTimeMs = 100;
            const string TextHoldPrefix = "Reset ";

            public delegate bool MyClickCallback(bool bHoldClick);

            public MyClickCallback OnMyClick { get; set; }
            private bool _bHoldClick;
            private string _text = "";
            private string _textHold = "";
            private DateTime _time0;
            private DateTime _time1;
            private System.Timers.Timer _TimersTimer;

            public PressButton() 
            {
                this._TimersTimer = new System.Timers.Timer();
                // Elapsed is marshalled onto the thread that owns the button, so the handler can
                // change Text.
                this._TimersTimer.SynchronizingObject = this;
                this._TimersTimer.Interval = HoldClickTimeMs;
                // Fires once per press; the next MouseDown restarts it.
                this._TimersTimer.AutoReset = false;
                this._TimersTimer.Elapsed += new System.Timers.ElapsedEventHandler(_TimersTimer_Elapsed);
            }

            /// <summary>
            /// Swallows the Click that Button raises by itself, so Click comes only from OnMouseUp
            /// after HoldClick is set. A side effect is that Space, Enter and PerformClick raise no
            /// Click.
            /// </summary>
            protected override void OnClick(EventArgs e)
            {
            }

            protected override void OnMouseDown(MouseEventArgs e)
            {
                this._TimersTimer.Start();
                // The plain text is saved before the timer can add the prefix; OnMouseUp puts it
                // back.
                this._text = this.Text;
                this._time0 = DateTime.Now;
                base.OnMouseDown(e);
            }

            protected override void OnMouseUp(MouseEventArgs e)
            {
                this._TimersTimer.Stop();
                this._time1 = DateTime.Now;
                TimeSpan time = this._time1.Subtract(this._time0);
                // The threshold is HoldClickTimeMs − TaskDelayTimeMs = 1900 ms. A 2500 ms press is
                // a hold and a 300 ms press is a normal click, while a 1950 ms press counts as a
                // hold even though the prefix never appeared.
                this._bHoldClick = time.TotalMilliseconds > (HoldClickTimeMs - TaskDelayTimeMs);
                base.OnMouseUp(e);
                // Raised for any mouse button, and even when the pointer was released outside the
                // button.
                base.OnClick(e);
                // Text is restored only after the Click handlers return, so during a handler it
                // may still carry the prefix, and any text a handler sets is overwritten here.
                this.Text = _text;
            }

            public string TextHold
            {
                get { return _textHold; }
                set { _textHold = value; }
            }

            public bool HoldClick
            {
                get { return _bHoldClick; }
            }

            private void _TimersTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
            {
                this.Text = TextHoldPrefix + this.Text;
                this.Invalidate();
            }
        }

        /// <summary>
        /// While the button is held, its label steps through StateLabel every StateTimeIntervalMs
        /// (2000 ms by default) and wraps after StateMax entries. On release, Click is raised
        /// first, so handlers read in StateIndex the label that was showing; after that the index
        /// resets to 0.
        /// </summary>
        public class PressButtonEx : System.Windows.Forms.Button
        {
            int StateMax = 1;
            int StateNow = 0;
            int StateIntervalMs = 2000;
            string[] StateLabel = new string[1] {"BUTTON"};
            System.Timers.Timer StateTimer;

            public PressButtonEx()
            {
                this.StateTimer = new System.Timers.Timer();
                this.StateTimer.SynchronizingObject = this;
                this.StateTimer.Interval = StateIntervalMs;
                // Repeats for as long as the button is held.
                this.StateTimer.AutoReset = true;
                this.StateTimer.Elapsed += new System.Timers.ElapsedEventHandler(StateTimerTickCallBack);
            }

            /// <summary>
            /// Same as in PressButton: Click comes only from OnMouseUp, so the keyboard and
            /// PerformClick raise none.
            /// </summary>
            protected override void OnClick(EventArgs e)
            {
            }

            protected override void OnMouseDown(MouseEventArgs e)
            {
                this.StateTimer.Start();
                base.OnMouseDown(e);
            }

            protected override void OnMouseUp(MouseEventArgs e)            
            {
                this.StateTimer.Stop();
                base.OnMouseUp(e);
                base.OnClick(e);
                this.StateNow = 0;
                // StateLabel[0] is shown again after every release, so it serves as the resting
                // label.
                this.Text = StateLabel[0];
            }

            /// <summary>
            /// Allocates StateCountMax slots and copies the given labels. More labels than slots
            /// throws IndexOutOfRangeException; fewer leave null slots, which display as empty text
            /// when the cycle reaches them.
            /// </summary>
            public void SetStates(int StateCountMax, string[] StateLabelArray)
            {
                this.StateMax = StateCountMax;
                this.StateLabel = new string[this.StateMax];
                for (int i = 0; i < StateLabelArray.Length; i++)
                {
                    this.StateLabel[i] = StateLabelArray[i];
                }
            }

            public int StateIndex
            {
                get { return this.StateNow; }
            }

            public int StateTimeIntervalMs
            {
                // Timer.Interval is a double; Convert.ToInt32 rounds it to whole milliseconds.
                get { return Convert.ToInt32(this.StateTimer.Interval); }
                set { this.StateTimer.Interval = value; }
            }

            private void StateTimerTickCallBack(object sender, System.Timers.ElapsedEventArgs e)
            {
                // With StateMax 3 and labels A, B, C: after 2 s held the button shows B, after 4 s
                // C, and after 6 s A again.
                this.StateNow++;
                if (this.StateNow >= this.StateMax)
                {
                    this.StateNow = 0;
                }
                this.Text = this.StateLabel[StateNow];
                this.Invalidate();
            }            
        }

        /// <summary>
        /// Label plus drop-down bound to a config value at cfg_offset. Items come from a list
        /// separated by ',' or ';', and bit i of selection_mask decides whether item i is shown.
        /// The stored value is an item's position in the full list, while SelectedIndex counts only
        /// shown items; value2index and index2value translate between the two. The optional fw2ui
        /// and ui2fw callbacks map the stored number before and after that translation.
        /// </summary>
        public class ExComboBox
        {
            const int LABEL_Y_OFFSET = 3;
            const int LABEL_WIDTH = 100;
            const int COMBOBOX_HEIGHT = 100;
            System.Windows.Forms.Label label;
            System.Windows.Forms.ComboBox box;
            string[] selection_array;
            int selection_mask;
            int cfg_offset;
            CfgDataType cfg_type;
            int box_size;
            CfgCallback box_func;
            ConvertCallback value2index_func;
            ConvertCallback index2value_func;

            public ExComboBox(Control.ControlCollection Ctrl, int X, int Y, int W, int Offset, CfgDataType Type, string Label, string Items, int Mask, CfgCallback handler, char[] charsToTrim)
            {
                ExComboBoxInit(Ctrl, X, Y, W, Offset, Type, Label, Items, Mask, handler, LABEL_WIDTH, charsToTrim);
            }

            public ExComboBox(Control.ControlCollection Ctrl, int X, int Y, int W, int Offset, CfgDataType Type, string Label, string Items, int Mask, CfgCallback handler)
            {
                char[] chars = { ',' , ';'};
                ExComboBoxInit(Ctrl, X, Y, W, Offset, Type, Label, Items, Mask, handler, LABEL_WIDTH, chars);
            }

            public ExComboBox(Control.ControlCollection Ctrl, int X, int Y, int W, int Offset, CfgDataType Type, string Label, string Items, int Mask, CfgCallback handler, int LabelWidth)
            {
                char[] chars = { ',' , ';'};
                ExComboBoxInit(Ctrl, X, Y, W, Offset, Type, Label, Items, Mask, handler, LabelWidth, chars);
            }

            public ExComboBox(Control.ControlCollection Ctrl, int X, int Y, int W, int Offset, CfgDataType Type, string Label, string Items, int Mask, CfgCallback handler, int LabelWidth, ConvertCallback ui2fw, ConvertCallback fw2ui)
            {
                char[] chars = { ',', ';' };
                // The callbacks are set before ExComboBoxInit because it already uses
                // value2index_func to pick the first selection.
                this.value2index_func = fw2ui;
                this.index2value_func = ui2fw;
                ExComboBoxInit(Ctrl, X, Y, W, Offset, Type, Label, Items, Mask, handler, LabelWidth, chars);
            }

            // The valid value range starts from index == 0.
            void ExComboBoxInit(Control.ControlCollection Ctrl, int X, int Y, int W, int Offset, CfgDataType Type, string Label, string Items, int Mask, CfgCallback handler, int LabelWidth, char[] charsToTrim)
            {
                // Empty entries are kept, so "A,,B" gives three items with an empty middle one.
                this.selection_array = Items.Split(charsToTrim);
                this.box_size = this.selection_array.Length;
                if (Mask == -1)
                {
                    // -1 shows every item: 3 items give 0b111. The shift fits item counts up to
                    // 31.
                    this.selection_mask = (1 << this.box_size) - 1;
                }
                else
                {
                    this.selection_mask = Mask;
                }
                this.cfg_offset = Offset;
                this.cfg_type = Type;

                // The first selection comes from the stored data as it stands when the box is
                // constructed.
                int value = CfgDataRead(Offset, Type);
                if (this.value2index_func != null)
                {
                    value = this.value2index_func(value);
                }
                this.label = new System.Windows.Forms.Label();
                this.label.Location = new System.Drawing.Point(X, Y + LABEL_Y_OFFSET);
                this.label.AutoSize = true;
                this.label.Text = Label;
                this.box = new System.Windows.Forms.ComboBox();
                this.box.Size = new System.Drawing.Size(W, COMBOBOX_HEIGHT);
                this.box.Location = new System.Drawing.Point(X + LabelWidth, Y);
                int i = 0;           
                int mask = 1;
                while (i < this.box_size)
                {
                    if ((mask & this.selection_mask) != 0)
                    {
                        this.box.Items.Add(this.selection_array[i]);
                    }
                    i++;
                    mask <<= 1;
                }
                // With items A, B, C, D and mask 0b1010, only B and D are listed; a stored 3 (D)
                // selects index 1, and a value whose bit is clear selects index 0. At least one
                // item must be listed, since selecting index 0 in an empty list throws
                // ArgumentOutOfRangeException.
                this.box.SelectedIndex = this.value2index(value);
                // The handler is attached after the first selection, so constructing the box does
                // not call it.
                if (handler != null)
                {
                    this.box_func = handler;
                    this.box.SelectedIndexChanged += new System.EventHandler(this.box_SelectedIndexChanged);
                }

                Ctrl.Add(this.label);
                Ctrl.Add(this.box);
            }

            public void SetItems(string Items, int Mask, int Default)
            {
                char[] chars = { ',', ';' };

                this.selection_array = Items.Split(chars);
                this.box_size = this.selection_array.Length;
                SetMask(Mask, Default);
            }

            public void SetMask(int Mask, int Default)
            {
                // The current selection is turned into a list position under the old mask, so that
                // the same item can be found again under the new one.
                int index = this.box.SelectedIndex;
                int value = this.index2value(index);
                // Both -1 and 0 mean show every item.
                if (Mask == -1 || Mask == 0)
                {
                    Mask = (1 << this.box_size) - 1;
                }
                else if (this.selection_mask == Mask)
                {
                    // An unchanged explicit mask leaves the list and the selection as they are.
                    return;
                }
                this.selection_mask = Mask;

                this.box.Items.Clear();
                int i = 0;
                int new_index;
                int mask = 1;
                while (i < this.box_size)
                {
                    if ((mask & this.selection_mask) != 0)
                    {
                        this.box.Items.Add(this.selection_array[i]);
                    }
                    i++;
                    mask <<= 1;
                }
                // A Default of 0 or more replaces the kept position, and -1 keeps it. With items A
                // to D and C selected (position 2), mask 0b1110 reselects C at index 1, while mask
                // 0b1011 hides C and falls back to index 0 (A).
                if (Default >= 0)
                {
                    value = Default;
                }
                new_index = this.value2index(value);
                value = this.index2value(new_index);

                if (Mask != 0)
                {
                    // A change of SelectedIndex raises SelectedIndexChanged, so an attached
                    // handler receives the new value.
                    this.box.SelectedIndex = new_index;
                }
            }

            public void SetLabel(string text)
            {
                label.Text = text;
            }

            public void ValueRead()
            {
                // Reloads the stored value, maps it through fw2ui when set, and reselects it. A
                // value whose mask bit is clear, such as a hidden item or one past a short list,
                // selects index 0.
                int value = CfgDataRead(this.cfg_offset, this.cfg_type);
                if (this.value2index_func != null)
                {
                    value = this.value2index_func(value);
                }
                int old_index = this.value2index(value);
                if (old_index > this.box.Items.Count)
                {
                    old_index = 0;
                    value = this.index2value(old_index);
                    if (this.index2value_func != null)
                    {
                        value = this.index2value_func(value);
                    }
                }
                this.box.SelectedIndex = old_index;
            }

            public void InitValueRead()
            {
                // Unlike the text boxes' InitValueRead, this neither calls the handler directly
                // nor checks a range.
                this.ValueRead();
            }

            public int RawValueRead()
            {
                // The stored number as is, without the fw2ui mapping.
                return CfgDataRead(this.cfg_offset, this.cfg_type);
            }

            public void ValueWrite()
            {
                int index = this.box.SelectedIndex;
                // The path is SelectedIndex → list position → ui2fw → CfgDataWrite. With nothing
                // selected (index -1), index2value yields 0.
                int value = this.index2value(index);
                if (this.index2value_func != null)
                {
                    value = this.index2value_func(value);
                }
                CfgDataWrite(this.cfg_offset, this.cfg_type, value);
            }

            // Current UI's Controller only. Not for FW's CFG data.
            public void ValueSet(int value)
            {
                // Takes a list position without the fw2ui mapping, whereas ValueGet returns the
                // value after ui2fw; with callbacks set, the two are not inverses.
                int index = this.value2index(value);
                this.box.SelectedIndex = index;
            }

            // Current UI's Controller only. Not for FW's CFG data.
            public int ValueGet()
            {
                int index = this.box.SelectedIndex;
                int value = this.index2value(index);
                if (this.index2value_func != null)
                {
                    value = this.index2value_func(value);
                }
                return value;
            }

            public void Enable(bool enable)
            {
                label.Enabled = enable;
                box.Enabled = enable;
            }

            public void Visible(bool enable)
            {
                label.Visible = enable;
                box.Visible = enable;
            }

            public bool IsVisible()
            {
                return box.Visible;
            }

            public System.Drawing.Size GetSize()
            {
                return box.Size;
            }

            /// <summary>
            /// Counts the listed items at positions 0 to value; the loop starts at i = -1 so that
            /// bit 0 is tested first. With mask 0b1101 (A, C, D listed), value 3 gives 2 and value
            /// 2 gives 1, while value 1 has a clear bit and gives 0.
            /// </summary>
            public int value2index(int value)
            {
                if ((1 << value & this.selection_mask) == 0)
                {
                    return 0;
                }
                int index = -1;
                int mask = 1;
                int i = -1;
                while (i < value)
                {
                    if ((mask & this.selection_mask) != 0)
                    {
                        index++;
                    }
                    i++;
                    mask <<= 1;
                }
                return index;
            }

            /// <summary>
            /// Walks the listed items, counting index down, and returns the position where it
            /// reaches 0: with mask 0b1101, index 2 gives 3. An index of -1, or one at or past the
            /// number of listed items, ends with 0.
            /// </summary>
            public int index2value(int index)
            {
                if (index >= this.box_size)
                {
                    return 0;
                }
                int mask = 1;
                int i = 0;
                while (i < this.box_size)
                {
                    if ((mask & this.selection_mask) != 0)
                    {
                        if (index == 0)
                        {
                            return (i);
                        }
                        index--;
                    }
                    i++;
                    mask <<= 1;
                }
                return 0;
            }

            /// <summary>
            /// Runs for selection changes made by code as well as by the user, so ValueSet, SetMask
            /// and ValueRead also reach box_func whenever the index actually changes.
            /// </summary>
            private void box_SelectedIndexChanged(object sender, EventArgs e)
            {
                int index = this.box.SelectedIndex;
                int value = this.index2value(index);
                if (this.index2value_func != null)
                {
                    value = this.index2value_func(value);
                }
                this.box_func(value);
            }
        }

        /// <summary>
        /// Label plus text box for a config integer shown with DP decimals: the stored value is the
        /// displayed number times 10^DP. With DP 2, a stored 1234 shows as 12.34, and limits
        /// 0..5000 accept 0.00 to 50.00. Input is checked when focus leaves the box, and nothing is
        /// stored until ValueWrite.
        /// </summary>
        public class ExTextBox
        {
            const int LABEL_Y_OFFSET = 3;
            const int LABEL_WIDTH = 100;
            const int COMBOBOX_HEIGHT = 100;
            System.Windows.Forms.Label label;
            System.Windows.Forms.TextBox box;
            int cfg_dp_count;
            int cfg_dp_weight;
            string cfg_dp_format;
            int cfg_offset;
            CfgDataType cfg_type;
            /// <summary>
            /// value0 is the last integer reported to box_func, or the one loaded at construction;
            /// box_func is called only when a new value differs from it.
            /// </summary>
            int value0;
            int value;
            int min;
            int max;
            /// <summary>
            /// box_value, box_min and box_max are in the units the user types, that is the stored
            /// integers divided by cfg_dp_weight.
            /// </summary>
            double box_value;
            double box_min;
            double box_max;
            CfgCallback box_func;
            System.Windows.Forms.ErrorProvider errorProvider;
            bool Value_Offset_Enable;

            public ExTextBox(Control.ControlCollection Ctrl, int X, int Y, int W, int Offset, CfgDataType Type, string Label, int DP, int Minimum, int Maximum, CfgCallback handler, System.Windows.Forms.ErrorProvider errProvider, bool Offset_Enable)
            {
                ExTextBoxInit(Ctrl, X, Y, W, Offset, Type, Label, DP, Minimum, Maximum, handler, errProvider, LABEL_WIDTH, Offset_Enable);
            }

            public ExTextBox(Control.ControlCollection Ctrl, int X, int Y, int W, int Offset, CfgDataType Type, string Label, int DP, int Minimum, int Maximum, CfgCallback handler, System.Windows.Forms.ErrorProvider errProvider)
            {
                ExTextBoxInit(Ctrl, X, Y, W, Offset, Type, Label, DP, Minimum, Maximum, handler, errProvider, LABEL_WIDTH, false);
            }

            public ExTextBox(Control.ControlCollection Ctrl, int X, int Y, int W, int Offset, CfgDataType Type, string Label, int DP, int Minimum, int Maximum, CfgCallback handler, System.Windows.Forms.ErrorProvider errProvider, int LabelWidth)
            {
                ExTextBoxInit(Ctrl, X, Y, W, Offset, Type, Label, DP, Minimum, Maximum, handler, errProvider, LabelWidth, false);
            }

            private void ExTextBoxInit(Control.ControlCollection Ctrl, int X, int Y, int W, int Offset, CfgDataType Type, string Label, int DP, int Minimum, int Maximum, CfgCallback handler, System.Windows.Forms.ErrorProvider errProvider, int LabelWidth, bool Offset_Enable)
            {
                this.cfg_offset = Offset;
                this.cfg_type = Type;
                this.box_value = this.value0 = this.value = CfgDataRead(Offset, Type);
                this.box_min = this.min = Minimum;
                this.box_max = this.max = Maximum;
                this.errorProvider = errProvider;
                this.Value_Offset_Enable = Offset_Enable; 
                // 0 == DP count
                // 1 == DP in 10^1
                // 2 == DP in 10^2
                // 3 == DP in 10^3 ...
                this.cfg_dp_count = DP;
                // DP 0, 1, 2 give weights 1, 10, 100 and the formats "F0", "F1", "F2".
                this.cfg_dp_weight = Convert.ToInt32(Math.Pow(10, DP));
                this.cfg_dp_format = "F" + DP.ToString();
                this.box_value /= this.cfg_dp_weight;
                this.box_min /= this.cfg_dp_weight;
                this.box_max /= this.cfg_dp_weight;
                this.label = new System.Windows.Forms.Label();
                this.label.Location = new System.Drawing.Point(X, Y + LABEL_Y_OFFSET);
                this.label.AutoSize = true;
                this.label.Text = Label;
                this.box = new System.Windows.Forms.TextBox();
                this.box.Size = new System.Drawing.Size(W, COMBOBOX_HEIGHT);
                this.box.Location = new System.Drawing.Point(X + LabelWidth, Y);
                this.box.Text = this.box_value.ToString(this.cfg_dp_format);
                this.box_func = handler;
                // Cancelling in Validating keeps focus in the box, so Validated and the callback
                // run only for accepted input.
                this.box.Validating += new System.ComponentModel.CancelEventHandler(this.box_Validating);
                this.box.Validated += new System.EventHandler(this.box_Validated);
                Ctrl.Add(this.label);
                Ctrl.Add(this.box);
            }           

            /// <summary>
            /// A disabled box ignores new limits. The value is not clamped here, only marked with
            /// the error icon; SetMinMax clamps.
            /// </summary>
            public void SetMin(int min)
            {
                if (box.Enabled == false)
                {
                    return;
                }
                this.box_min = this.min = min;
                this.box_min /= cfg_dp_weight;
                // The comparison is in stored units, against the integer limit rather than
                // box_min.
                if (this.value < min)
                {
                    this.errorProvider.SetError(this.box, "Please Input a Number ≥ " + this.box_min.ToString(this.cfg_dp_format));
                }

            }

            public void SetMax(int max)
            {
                if (box.Enabled == false)
                {
                    return;
                }
                this.box_max = this.max = max;
                this.box_max /= this.cfg_dp_weight;
                if (this.value > max)
                {
                    this.errorProvider.SetError(this.box, "Please Input a Number ≤ " + this.box_max.ToString(this.cfg_dp_format));
                }
            }

            /// <summary>
            /// Clamps and then goes through ValueSet, which redisplays, clears the error and calls
            /// box_func if the value moved. For example, value 6000 with a new max of 5000 becomes
            /// 5000, shown as 50.00 at DP 2.
            /// </summary>
            public void SetMinMax(int min, int max)
            {
                if (box.Enabled == false)
                {
                    return;
                }

                this.box_min = this.min = min;
                this.box_min /= this.cfg_dp_weight;
                if (this.value < min)
                {
                    this.value = min;
                }
                this.box_max = this.max = max;
                this.box_max /= this.cfg_dp_weight;
                if (this.value > max)
                {
                    this.value = max;
                }
                this.ValueSet(this.value);
            }

            public void SetDP(int dp)
            {
                if (box.Enabled == false)
                {
                    return;
                }
                // Keeps the stored integer and rescales only the display: value 1234 shows as
                // 12.34 at DP 2 and as 123.4 after switching to DP 1.
                if (this.cfg_dp_count != dp)
                {
                    // 0 == DP count
                    // 1 == DP in 10^1
                    // 2 == DP in 10^2
                    // 3 == DP in 10^3 ...
                    this.cfg_dp_count = dp;
                    this.cfg_dp_weight = Convert.ToInt32(Math.Pow(10, dp));
                    this.cfg_dp_format = "F" + dp.ToString();
                    this.box_value = (double) this.value / this.cfg_dp_weight;
                    this.box_min = (double) this.min / this.cfg_dp_weight;
                    this.box_max = (double) this.max / this.cfg_dp_weight;
                    this.box.Text = this.box_value.ToString(this.cfg_dp_format);
                }
            }

            /// <summary>
            /// Reloads and redisplays without calling box_func, updating value0 or checking the
            /// range.
            /// </summary>
            public void ValueRead()
            {
                this.value = CfgDataRead(this.cfg_offset, this.cfg_type);
                this.box_value = (double) this.value / this.cfg_dp_weight;
                this.box.Text = this.box_value.ToString(this.cfg_dp_format);
            }

            /// <summary>
            /// Calls box_func with the loaded value even when it has not changed. Then, unlike
            /// ValueRead, it flags an out-of-range value in CfgDataInValid.
            /// </summary>
            public void InitValueRead()
            {
                this.value = CfgDataRead(this.cfg_offset, this.cfg_type);
                if (this.box_func != null)
                {
                    this.box_func(this.value);
                }
                this.box_value = (double)this.value / this.cfg_dp_weight;
                this.box.Text = this.box_value.ToString(this.cfg_dp_format);

                if (this.value > this.max || this.value < this.min)  // indicate this variable's value is out of range.
                {
                    FormMain.CfgDataInValid = true;
                }
            }

            public int RawValueRead()
            {
                return CfgDataRead(this.cfg_offset, this.cfg_type);
            }

            public void ValueWrite()
            {
                // Convert.ToInt32 rounds, so an entry with more decimals than DP is rounded when
                // stored: 12.346 at DP 2 gives 1235.
                this.value = Convert.ToInt32(this.box_value * this.cfg_dp_weight);
                CfgDataWrite(this.cfg_offset, this.cfg_type, this.value);
            }

            // Current UI's Controller only. Not for FW's CFG data.
            public void ValueSet(int value)
            {
                // Clamps to min..max in stored units, then shows the value and clears any error
                // mark.
                if (value > this.max)
                {
                    value = this.max;
                }
                else if (value < this.min)
                {
                    value = this.min;
                }
                this.value = value;
                this.box_value = (double)this.value / this.cfg_dp_weight;
                this.box.Text = this.box_value.ToString(this.cfg_dp_format);
                this.errorProvider.SetError(this.box, "");
                if (this.value0 != value)
                {
                    this.value0 = value;
                    if (this.box_func != null)
                    {
                        this.box_func(value);
                    }
                }
            }

            // Current UI's Controller only. Not for FW's CFG data.
            public int ValueGet()
            {
                // Recomputes the integer from the last accepted entry, rounding as ValueWrite
                // does.
                this.value = Convert.ToInt32(this.box_value * this.cfg_dp_weight);
                return this.value;
            }

            public void Enable(bool enable)
            {
                label.Enabled = enable;
                box.Enabled = enable;
            }

            public void Visible(bool enable)
            {
                label.Visible = enable;
                box.Visible = enable;
            }

            public System.Drawing.Size GetSize()
            {
                return box.Size;
            }

            private void box_Validating(object sender, System.ComponentModel.CancelEventArgs e)
            {
                int ivalue;
                System.Windows.Forms.TextBox box = (System.Windows.Forms.TextBox)sender;
               
                // Only integer types with DP 0 refuse a fractional entry such as 1.5. The range
                // check below still runs afterwards but stores nothing once e.Cancel is set.
                if (cfg_type != CfgDataType.FLOAT)
                {
                    if (cfg_dp_count == 0)
                    {
                        if (!int.TryParse(box.Text, out ivalue))
                        {
                            e.Cancel = true;
                            this.errorProvider.SetError(box, "Please Input a Integer");
                        }
                    }                   
                }

                double dvalue;
                // Every entry is parsed as a double in the current culture and checked against the
                // display limits. box_value changes only when all checks pass, so a refused entry
                // leaves the last accepted value in place.
                if(double.TryParse(box.Text, out dvalue))
                {
                    if (dvalue < box_min)
                    {
                        e.Cancel = true;
                        this.errorProvider.SetError(box, "Please Input a Number ≥ " + box_min.ToString(cfg_dp_format));
                    }
                    else if(dvalue > box_max)
                    {
                        e.Cancel = true;
                        this.errorProvider.SetError(box, "Please Input a Number ≤ " + box_max.ToString(cfg_dp_format));
                    }
                    else if (!e.Cancel)
                    {
                        box_value = dvalue;
                    }
                }
                else
                {
                    e.Cancel = true;
                    this.errorProvider.SetError(box, "Please Input a Number");
                }
            }

            private void box_Validated(object sender, System.EventArgs e)
            {
                System.Windows.Forms.TextBox box = (System.Windows.Forms.TextBox)sender;          
                // Reformats the entry to DP decimals and rounds it to the stored integer: at DP 1,
                // a typed 2.46 shows as 2.5 and gives value 25.
                box.Text = box_value.ToString(this.cfg_dp_format);
                value = Convert.ToInt32(this.box_value * this.cfg_dp_weight);
                this.errorProvider.SetError(this.box, "");
                if (this.value0 != value)
                {
                    this.value0 = value;
                    if (this.box_func != null)
                    {
                        this.box_func(value);
                    }
                }
            }
        }

        public partial class ExTextBoxFloat
        {
            const int LABEL_Y_OFFSET = 3;
            const int LABEL_WIDTH = 100;
            const int COMBOBOX_HEIGHT = 100;
            System.Windows.Forms.Label label;
            System.Windows.Forms.TextBox box;
            /// <summary>
            /// Scientific format with one digit before the point and six after: 1234.5 shows as
            /// 1.234500E3 and 0.00125 as 1.250000E-3.
            /// </summary>
            string cfg_dp_format = "#.000000E0";
            /// <summary>
            /// Byte offsets of the unsigned 32-bit mantissa and the signed 8-bit exponent that
            /// together make up the number.
            /// </summary>
            int cfg_offset_m;
            int cfg_offset_e;
            double value0;
            double value;
            double min;
            double max;
            double box_value;
            double box_min;
            double box_max;
            CfgCallbackDouble box_func;
            System.Windows.Forms.ErrorProvider errorProvider;

            public ExTextBoxFloat(Control.ControlCollection Ctrl, int X, int Y, int W, int Offset_Man, int Offset_Exp, string Label, double Minimum, double Maximum, CfgCallbackDouble handler, System.Windows.Forms.ErrorProvider errProvider)
            {
                ExTextBoxInit(Ctrl, X, Y, W, Offset_Man, Offset_Exp, Label, Minimum, Maximum, handler, errProvider, LABEL_WIDTH);
            }

            public ExTextBoxFloat(Control.ControlCollection Ctrl, int X, int Y, int W, int Offset_Man, int Offset_Exp, string Label, double Minimum, double Maximum, CfgCallbackDouble handler, System.Windows.Forms.ErrorProvider errProvider, int LabelWidth)
            {
                ExTextBoxInit(Ctrl, X, Y, W, Offset_Man, Offset_Exp, Label, Minimum, Maximum, handler, errProvider, LabelWidth);
            }

            private void ExTextBoxInit(Control.ControlCollection Ctrl, int X, int Y, int W, int Offset_Man, int Offset_Exp, string Label, double Minimum, double Maximum, CfgCallbackDouble handler, System.Windows.Forms.ErrorProvider errProvider, int LabelWidth)
            {
                this.cfg_offset_m = Offset_Man;
                this.cfg_offset_e = Offset_Exp;
                int o_man = CfgDataRead(Offset_Man, CfgDataType.U32);
                int o_exp = CfgDataRead(Offset_Exp, CfgDataType.S8);
                // The number is mantissa × 10^(exponent − 6): mantissa 1234500 with exponent 3
                // gives 1234500 × 10^-3 = 1234.5.
                this.box_value = this.value0 = this.value = o_man * Math.Pow(10, o_exp - 6);
                this.box_min = this.min = Minimum;
                this.box_max = this.max = Maximum;
                this.errorProvider = errProvider;
                this.label = new System.Windows.Forms.Label();
                this.label.Location = new System.Drawing.Point(X, Y + LABEL_Y_OFFSET);
                this.label.AutoSize = true;
                this.label.Text = Label;
                this.box = new System.Windows.Forms.TextBox();
                this.box.Size = new System.Drawing.Size(W, COMBOBOX_HEIGHT);
                this.box.Location = new System.Drawing.Point(X + LabelWidth, Y);
                this.box.Text = this.box_value.ToString(this.cfg_dp_format);
                this.box_func = handler;
                this.box.Validating += new System.ComponentModel.CancelEventHandler(this.box_Validating);
                this.box.Validated += new System.EventHandler(this.box_Validated);
                Ctrl.Add(this.label);
                Ctrl.Add(this.box);
            }

            /// <summary>
            /// The limits are plain numbers in displayed units; there is no decimal-point scaling
            /// as in ExTextBox. The value is only marked, not clamped.
            /// </summary>
            public void SetMin(int min)
            {
                if (box.Enabled == false)
                {
                    return;
                }
                this.box_min = this.min = min;
                if (this.value < min)
                {
                    this.errorProvider.SetError(this.box, "Please Input a Number ≥ " + this.box_min.ToString(this.cfg_dp_format));
                }

            }

            public void SetMax(int max)
            {
                if (box.Enabled == false)
                {
                    return;
                }
                this.box_max = this.max = max;
                if (this.value > max)
                {
                    this.errorProvider.SetError(this.box, "Please Input a Number ≤ " + this.box_max.ToString(this.cfg_dp_format));
                }
            }

            /// <summary>
            /// Clamps the decoded value to the new limits and hands it to ValueSet.
            /// </summary>
            public void SetMinMax(int min, int max)
            {
                if (box.Enabled == false)
                {
                    return;
                }

                this.box_min = this.min = min;
                if (this.value < min)
                {
                    this.value = min;
                }
                this.box_max = this.max = max;
                if (this.value > max)
                {
                    this.value = max;
                }
                this.ValueSet(this.value);
            }

            public void ValueRead()
            {
                int o_man = CfgDataRead(this.cfg_offset_m, CfgDataType.U32);
                int o_exp = CfgDataRead(this.cfg_offset_e, CfgDataType.S8);
                // Redecodes and redisplays without calling box_func or updating value0.
                this.box_value = this.value = o_man * Math.Pow(10, (o_exp - 6));
                this.box.Text = this.box_value.ToString(this.cfg_dp_format);
            }

            public void InitValueRead()
            {
                int o_man = CfgDataRead(this.cfg_offset_m, CfgDataType.U32);
                int o_exp = CfgDataRead(this.cfg_offset_e, CfgDataType.S8);
                // Calls box_func with the decoded value, then flags a value outside min..max in
                // CfgDataInValid.
                this.value = o_man * Math.Pow(10, (o_exp - 6));
                if (this.box_func != null)
                {
                    this.box_func(this.value);
                }
                this.box_value = this.value;
                this.box.Text = this.box_value.ToString(this.cfg_dp_format);

                if (this.value > this.max || this.value < this.min)  // indicate this variable's value is out of range.
                {
                    FormMain.CfgDataInValid = true;
                }
            }

            public double RawValueRead()
            {
                int o_man = CfgDataRead(this.cfg_offset_m, CfgDataType.U32);
                int o_exp = CfgDataRead(this.cfg_offset_e, CfgDataType.S8);
                // Unlike ExTextBox.RawValueRead, this returns the decoded number rather than a
                // stored integer.
                return o_man * Math.Pow(10, (o_exp - 6));
            }
        }
    }
}
