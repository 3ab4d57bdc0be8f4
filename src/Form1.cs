/*
 * A Windows Forms window that drives a device through four native exports of USBIODLLDemo.dll: it
 * asks how many devices are present, writes a byte to P1, reads P1 back, and sets or clears a
 * single P1 bit. On load and whenever the device-count spinner is clicked, GetNo is called and the
 * P1 buttons are enabled only if the count is above zero. The control properties wire Click
 * handlers as InitializeComponent assigns them. Read values are shown in decimal, and write
 * results in hexadecimal.
 */
namespace USBIODLLDemoVB.NET;

using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;

public class Form1 : Form
{

    /// <summary>
    /// Returns the count that Form1_Load and NumericUpDown1_Click pin the device-count spinner to;
    /// zero leaves every P1 button disabled.
    /// </summary>
    [DllImport("USBIODLLDemo.dll", EntryPoint = "GetNo", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
    public static extern byte GetNo();

    /// <summary>
    /// Called by Button3_Click with the P1 spinner value, which the designer limits to 0..15.
    /// </summary>
    [DllImport("USBIODLLDemo.dll", EntryPoint = "P1Write", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
    public static extern void P1Write(byte newVal);

    /// <summary>
    /// Bit comes from NumericUpDown5 (0..3). Tf01 uses default bool marshaling, a 4-byte Win32
    /// BOOL. The returned byte is only displayed, in hex, in TextBox4.
    /// </summary>
    [DllImport("USBIODLLDemo.dll", EntryPoint = "P1WriteBit", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
    public static extern byte P1WriteBit(byte Bit, bool Tf01);

    /// <summary>
    /// The result is shown in decimal in TextBox2 by Button4_Click.
    /// </summary>
    [DllImport("USBIODLLDemo.dll", EntryPoint = "P1Read", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
    public static extern byte P1Read();


    /// <summary>
    /// Disposed in Dispose only when it is non-null; InitializeComponent never assigns it.
    /// </summary>
    private IContainer? components;

    public Form1()
    {
        // Hooked before the controls exist; this is fine because Load fires only when the window
        // is first shown, after InitializeComponent has built every control.
        base.Load += this.Form1_Load;
        // Assigning each control through its property is what attaches the Click handlers, so no
        // handler is live until this call returns.
        this.InitializeComponent();
    }

    protected override void Dispose(bool disposing)
    {
        // Managed components are released only on an explicit Dispose, not from a finalizer pass.
        if (disposing && this.components != null)
        {
            this.components.Dispose();
        }

        base.Dispose(disposing);
    }

    /// <summary>
    /// Builds and lays out all controls. The BeginInit/EndInit pairs let each spinner's Maximum and
    /// Value be set in any order without being clamped part-way. The designer Maximum of 127 and
    /// Value of 1 on NumericUpDown1 are overwritten by Form1_Load.
    /// </summary>
    [DebuggerStepThrough]
    private void InitializeComponent()
    {
        ResourceManager resourceManager = new ResourceManager(typeof(Form1));
        this.NumericUpDown3 = new NumericUpDown();
        this.NumericUpDown2 = new NumericUpDown();
        this.Label2 = new Label();
        this.NumericUpDown1 = new NumericUpDown();
        this.TextBox2 = new TextBox();
        this.Button3 = new Button();
        this.Button4 = new Button();
        this.Label1 = new Label();
        this.TextBox1 = new TextBox();
        this.Button2 = new Button();
        this.Button1 = new Button();
        this.Button5 = new Button();
        this.Button6 = new Button();
        this.Button7 = new Button();
        this.Button8 = new Button();
        this.NumericUpDown4 = new NumericUpDown();
        this.NumericUpDown5 = new NumericUpDown();
        this.TextBox3 = new TextBox();
        this.TextBox4 = new TextBox();
        ((ISupportInitialize)this.NumericUpDown3).BeginInit();
        ((ISupportInitialize)this.NumericUpDown2).BeginInit();
        ((ISupportInitialize)this.NumericUpDown1).BeginInit();
        ((ISupportInitialize)this.NumericUpDown4).BeginInit();
        ((ISupportInitialize)this.NumericUpDown5).BeginInit();
        this.SuspendLayout();
        this.NumericUpDown3.Location = new Point(152, 56);
        this.NumericUpDown3.Maximum = 15m;
        this.NumericUpDown3.Name = "NumericUpDown3";
        this.NumericUpDown3.Size = new Size(112, 22);
        this.NumericUpDown3.TabIndex = 42;
        this.NumericUpDown3.TextAlign = HorizontalAlignment.Right;
        this.NumericUpDown2.Enabled = false;
        this.NumericUpDown2.Location = new Point(24, 56);
        this.NumericUpDown2.Maximum = 255m;
        this.NumericUpDown2.Name = "NumericUpDown2";
        this.NumericUpDown2.Size = new Size(112, 22);
        this.NumericUpDown2.TabIndex = 41;
        this.NumericUpDown2.TextAlign = HorizontalAlignment.Right;
        this.Label2.AutoSize = true;
        this.Label2.Location = new Point(160, 228);
        this.Label2.Name = "Label2";
        this.Label2.Size = new Size(36, 15);
        this.Label2.TabIndex = 40;
        this.Label2.Text = "台目";
        this.Label2.TextAlign = ContentAlignment.MiddleRight;
        this.NumericUpDown1.Location = new Point(96, 224);
        this.NumericUpDown1.Maximum = 127m;
        this.NumericUpDown1.Name = "NumericUpDown1";
        this.NumericUpDown1.Size = new Size(64, 22);
        this.NumericUpDown1.TabIndex = 39;
        this.NumericUpDown1.TextAlign = HorizontalAlignment.Right;
        this.NumericUpDown1.Value = 1m;
        this.TextBox2.Location = new Point(152, 112);
        this.TextBox2.Name = "TextBox2";
        this.TextBox2.ReadOnly = true;
        this.TextBox2.Size = new Size(112, 22);
        this.TextBox2.TabIndex = 38;
        this.TextBox2.Text = "0";
        this.TextBox2.TextAlign = HorizontalAlignment.Right;
        this.Button3.Enabled = false;
        this.Button3.Location = new Point(152, 32);
        this.Button3.Name = "Button3";
        this.Button3.Size = new Size(112, 23);
        this.Button3.TabIndex = 37;
        this.Button3.Text = "P1Write";
        this.Button4.Enabled = false;
        this.Button4.Location = new Point(152, 88);
        this.Button4.Name = "Button4";
        this.Button4.Size = new Size(112, 23);
        this.Button4.TabIndex = 36;
        this.Button4.Text = "P1Read";
        this.Label1.Location = new Point(16, 8);
        this.Label1.Name = "Label1";
        this.Label1.Size = new Size(258, 23);
        this.Label1.TabIndex = 34;
        this.Label1.Text = "USBIO DLL 3.5 Demo テスト";
        this.Label1.TextAlign = ContentAlignment.MiddleCenter;
        this.TextBox1.Location = new Point(24, 112);
        this.TextBox1.Name = "TextBox1";
        this.TextBox1.ReadOnly = true;
        this.TextBox1.Size = new Size(112, 22);
        this.TextBox1.TabIndex = 35;
        this.TextBox1.Text = "0";
        this.TextBox1.TextAlign = HorizontalAlignment.Right;
        this.Button2.Enabled = false;
        this.Button2.Location = new Point(24, 88);
        this.Button2.Name = "Button2";
        this.Button2.Size = new Size(112, 23);
        this.Button2.TabIndex = 33;
        this.Button2.Text = "P0Read";
        this.Button1.Enabled = false;
        this.Button1.Location = new Point(24, 32);
        this.Button1.Name = "Button1";
        this.Button1.Size = new Size(112, 23);
        this.Button1.TabIndex = 32;
        this.Button1.Text = "P0Write";
        this.Button5.Enabled = false;
        this.Button5.Location = new Point(24, 144);
        this.Button5.Name = "Button5";
        this.Button5.Size = new Size(112, 23);
        this.Button5.TabIndex = 43;
        this.Button5.Text = "P0WriteBit=0";
        this.Button6.Enabled = false;
        this.Button6.Location = new Point(152, 144);
        this.Button6.Name = "Button6";
        this.Button6.Size = new Size(112, 23);
        this.Button6.TabIndex = 44;
        this.Button6.Text = "P1WriteBit=0";
        this.Button7.Enabled = false;
        this.Button7.Location = new Point(24, 192);
        this.Button7.Name = "Button7";
        this.Button7.Size = new Size(112, 23);
        this.Button7.TabIndex = 45;
        this.Button7.Text = "P0WriteBit=1";
        this.Button8.Enabled = false;
        this.Button8.Location = new Point(152, 192);
        this.Button8.Name = "Button8";
        this.Button8.Size = new Size(112, 23);
        this.Button8.TabIndex = 46;
        this.Button8.Text = "P1WriteBit=1";
        this.NumericUpDown4.Enabled = false;
        this.NumericUpDown4.Location = new Point(24, 168);
        this.NumericUpDown4.Maximum = 7m;
        this.NumericUpDown4.Name = "NumericUpDown4";
        this.NumericUpDown4.Size = new Size(112, 22);
        this.NumericUpDown4.TabIndex = 47;
        this.NumericUpDown4.TextAlign = HorizontalAlignment.Right;
        this.NumericUpDown5.Location = new Point(152, 168);
        this.NumericUpDown5.Maximum = 3m;
        this.NumericUpDown5.Name = "NumericUpDown5";
        this.NumericUpDown5.Size = new Size(112, 22);
        this.NumericUpDown5.TabIndex = 48;
        this.NumericUpDown5.TextAlign = HorizontalAlignment.Right;
        this.TextBox3.Location = new Point(24, 224);
        this.TextBox3.Name = "TextBox3";
        this.TextBox3.ReadOnly = true;
        this.TextBox3.Size = new Size(64, 22);
        this.TextBox3.TabIndex = 49;
        this.TextBox3.Text = "FF";
        this.TextBox3.TextAlign = HorizontalAlignment.Right;
        this.TextBox4.Location = new Point(200, 224);
        this.TextBox4.Name = "TextBox4";
        this.TextBox4.ReadOnly = true;
        this.TextBox4.Size = new Size(64, 22);
        this.TextBox4.TabIndex = 50;
        this.TextBox4.Text = "F";
        this.TextBox4.TextAlign = HorizontalAlignment.Right;
        this.AutoScaleBaseSize = new Size(7, 15);
        this.ClientSize = new Size(288, 260);
        this.Controls.AddRange(new Control[]
        {
            this.TextBox4,
            this.TextBox3,
            this.NumericUpDown5,
            this.NumericUpDown4,
            this.Button8,
            this.Button7,
            this.Button6,
            this.Button5,
            this.NumericUpDown3,
            this.NumericUpDown2,
            this.Label2,
            this.NumericUpDown1,
            this.TextBox2,
            this.Button3,
            this.Button4,
            this.Label1,
            this.TextBox1,
            this.Button2,
            this.Button1
        });
        this.Icon = (Icon)resourceManager.GetObject("$this.Icon");
        this.Name = nameof(Form1);
        this.Text = "USBIODLLDemoTest";
        ((ISupportInitialize)this.NumericUpDown3).EndInit();
        ((ISupportInitialize)this.NumericUpDown2).EndInit();
        ((ISupportInitialize)this.NumericUpDown1).EndInit();
        ((ISupportInitialize)this.NumericUpDown4).EndInit();
        ((ISupportInitialize)this.NumericUpDown5).EndInit();
        this.ResumeLayout(false);
    }
    [AccessedThroughProperty("NumericUpDown3")]
    private NumericUpDown? _NumericUpDown3;

    /// <summary>
    /// Only a spinner-to-number wrapper with no handler; the empty null checks in its setter do
    /// nothing.
    /// </summary>
    internal virtual NumericUpDown? NumericUpDown3
    {
        get
        {
            return _NumericUpDown3;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            if (_NumericUpDown3 != null)
            {
            }
            _NumericUpDown3 = value;
            if (_NumericUpDown3 != null)
            {
            }
        }
    }

    [AccessedThroughProperty("NumericUpDown2")]
    private NumericUpDown? _NumericUpDown2;

    internal virtual NumericUpDown? NumericUpDown2
    {
        get
        {
            return _NumericUpDown2;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            if (_NumericUpDown2 != null)
            {
            }
            _NumericUpDown2 = value;
            if (_NumericUpDown2 != null)
            {
            }
        }
    }

    [AccessedThroughProperty("Label2")]
    private Label? _Label2;

    internal virtual Label? Label2
    {
        get
        {
            return _Label2;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            if (_Label2 != null)
            {
            }
            _Label2 = value;
            if (_Label2 != null)
            {
            }
        }
    }

    [AccessedThroughProperty("NumericUpDown1")]
    private NumericUpDown? _NumericUpDown1;

    /// <summary>
    /// The setter moves the Click handler from the old control to the new one, so replacing the
    /// control never leaves two handlers or a stale subscription. Synchronized makes the setter
    /// lock on the form instance.
    /// </summary>
    internal virtual NumericUpDown? NumericUpDown1
    {
        get
        {
            return _NumericUpDown1;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            if (_NumericUpDown1 != null)
            {
                _NumericUpDown1.Click -= this.NumericUpDown1_Click;
            }

            _NumericUpDown1 = value;
            if (_NumericUpDown1 != null)
            {
                _NumericUpDown1.Click += this.NumericUpDown1_Click;
            }
        }
    }

    [AccessedThroughProperty("TextBox4")]
    private TextBox? _TextBox4;

    internal virtual TextBox? TextBox4
    {
        get
        {
            return _TextBox4;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            if (_TextBox4 != null)
            {
            }
            _TextBox4 = value;
            if (_TextBox4 != null)
            {
            }
        }
    }

    [AccessedThroughProperty("TextBox2")]
    private TextBox? _TextBox2;

    internal virtual TextBox? TextBox2
    {
        get
        {
            return _TextBox2;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            if (_TextBox2 != null)
            {
            }
            _TextBox2 = value;
            if (_TextBox2 != null)
            {
            }
        }
    }

    [AccessedThroughProperty("TextBox3")]
    private TextBox? _TextBox3;

    internal virtual TextBox? TextBox3
    {
        get
        {
            return _TextBox3;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            if (_TextBox3 != null)
            {
            }
            _TextBox3 = value;
            if (_TextBox3 != null)
            {
            }
        }
    }

    [AccessedThroughProperty("NumericUpDown5")]
    private NumericUpDown? _NumericUpDown5;

    internal virtual NumericUpDown? NumericUpDown5
    {
        get
        {
            return _NumericUpDown5;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            if (_NumericUpDown5 != null)
            {
            }
            _NumericUpDown5 = value;
            if (_NumericUpDown5 != null)
            {
            }
        }
    }

    [AccessedThroughProperty("NumericUpDown4")]
    private NumericUpDown? _NumericUpDown4;

    internal virtual NumericUpDown? NumericUpDown4
    {
        get
        {
            return _NumericUpDown4;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            if (_NumericUpDown4 != null)
            {
            }
            _NumericUpDown4 = value;
            if (_NumericUpDown4 != null)
            {
            }
        }
    }

    [AccessedThroughProperty("Button8")]
    private Button? _Button8;

    /// <summary>
    /// Same unhook-then-hook pattern as NumericUpDown1, binding Button8_Click.
    /// </summary>
    internal virtual Button? Button8
    {
        get
        {
            return _Button8;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            if (_Button8 != null)
            {
                _Button8.Click -= this.Button8_Click;
            }

            _Button8 = value;
            if (_Button8 != null)
            {
                _Button8.Click += this.Button8_Click;
            }
        }
    }

    [AccessedThroughProperty("Button1")]
    private Button? _Button1;

    internal virtual Button? Button1
    {
        get
        {
            return _Button1;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            if (_Button1 != null)
            {
            }
            _Button1 = value;
            if (_Button1 != null)
            {
            }
        }
    }

    [AccessedThroughProperty("Button5")]
    private Button? _Button5;

    internal virtual Button? Button5
    {
        get
        {
            return _Button5;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            if (_Button5 != null)
            {
            }
            _Button5 = value;
            if (_Button5 != null)
            {
            }
        }
    }

    [AccessedThroughProperty("Button7")]
    private Button? _Button7;

    internal virtual Button? Button7
    {
        get
        {
            return _Button7;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            if (_Button7 != null)
            {
            }
            _Button7 = value;
            if (_Button7 != null)
            {
            }
        }
    }

    [AccessedThroughProperty("Button3")]
    private Button? _Button3;

    /// <summary>
    /// Binds Button3_Click through the same unhook-then-hook setter.
    /// </summary>
    internal virtual Button? Button3
    {
        get
        {
            return _Button3;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            if (_Button3 != null)
            {
                _Button3.Click -= this.Button3_Click;
            }

            _Button3 = value;
            if (_Button3 != null)
            {
                _Button3.Click += this.Button3_Click;
            }
        }
    }

    [AccessedThroughProperty("Button4")]
    private Button? _Button4;

    /// <summary>
    /// Binds Button4_Click through the same unhook-then-hook setter.
    /// </summary>
    internal virtual Button? Button4
    {
        get
        {
            return _Button4;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            if (_Button4 != null)
            {
                _Button4.Click -= this.Button4_Click;
            }

            _Button4 = value;
            if (_Button4 != null)
            {
                _Button4.Click += this.Button4_Click;
            }
        }
    }

    [AccessedThroughProperty("Button6")]
    private Button? _Button6;

    /// <summary>
    /// Binds Button6_Click through the same unhook-then-hook setter.
    /// </summary>
    internal virtual Button? Button6
    {
        get
        {
            return _Button6;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            if (_Button6 != null)
            {
                _Button6.Click -= this.Button6_Click;
            }

            _Button6 = value;
            if (_Button6 != null)
            {
                _Button6.Click += this.Button6_Click;
            }
        }
    }

    [AccessedThroughProperty("Label1")]
    private Label? _Label1;

    internal virtual Label? Label1
    {
        get
        {
            return _Label1;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            if (_Label1 != null)
            {
            }
            _Label1 = value;
            if (_Label1 != null)
            {
            }
        }
    }

    [AccessedThroughProperty("TextBox1")]
    private TextBox? _TextBox1;

    internal virtual TextBox? TextBox1
    {
        get
        {
            return _TextBox1;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            if (_TextBox1 != null)
            {
            }
            _TextBox1 = value;
            if (_TextBox1 != null)
            {
            }
        }
    }

    [AccessedThroughProperty("Button2")]
    private Button? _Button2;

    internal virtual Button? Button2
    {
        get
        {
            return _Button2;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            if (_Button2 != null)
            {
            }
            _Button2 = value;
            if (_Button2 != null)
            {
            }
        }
    }

    /// <summary>
    /// Windows Forms needs a single-threaded apartment on the UI thread; Application.Run blocks
    /// until the window closes.
    /// </summary>
    [STAThread]
    public static void Main()
    {
        Application.Run(new Form1());
    }

    private void Form1_Load(object? sender, EventArgs e)
    {
        // Maximum is set first so that Minimum can then be raised to the same value. Setting
        // Minimum first could exceed the old Maximum. For example, GetNo returning 3 pins the
        // spinner to exactly 3.
        this.NumericUpDown1.Maximum = GetNo();
        // Min equal to Max locks the spinner, so the user cannot choose a different value with the
        // arrows.
        this.NumericUpDown1.Minimum = this.NumericUpDown1.Maximum;
        // With a count of 0, the spinner reads 0 and the test below fails.
        this.NumericUpDown1.Value = this.NumericUpDown1.Maximum;
        // The test is made on the spinner's display text rather than its Value. On load there is
        // no else branch because all four P1 buttons start disabled in the designer.
        if (DoubleType.FromString(this.NumericUpDown1.Text) > 0.0)
        {
            this.Button3.Enabled = true;
            this.Button4.Enabled = true;
            this.Button6.Enabled = true;
            this.Button8.Enabled = true;
        }
    }

    /// <summary>
    /// Reads P1 once per click; nothing polls in between.
    /// </summary>
    private void Button4_Click(object? sender, EventArgs e)
    {
        this.TextBox2.Text = StringType.FromByte(P1Read());
    }

    private void Button3_Click(object? sender, EventArgs e)
    {
        // The text is parsed to a byte. Because the spinner's range is 0..15, the parse always
        // fits.
        P1Write(ByteType.FromString(this.NumericUpDown3.Text));
        // TextBox4 is rebuilt from the spinner text, not from a device read.
        this.TextBox4.Text = Conversion.Hex(this.NumericUpDown3.Text);
    }

    /// <summary>
    /// Clicking the device-count spinner re-queries GetNo. This is the only path that can disable
    /// the P1 buttons again after a device count drops to zero.
    /// </summary>
    private void NumericUpDown1_Click(object? sender, EventArgs e)
    {
        // Same Maximum, then Minimum, then Value order as Form1_Load, for the same clamping
        // reason.
        this.NumericUpDown1.Maximum = GetNo();
        this.NumericUpDown1.Minimum = this.NumericUpDown1.Maximum;
        this.NumericUpDown1.Value = this.NumericUpDown1.Maximum;
        // The decision is again taken on the display text, so Button3, Button4, Button6 and
        // Button8 always move together.
        if (DoubleType.FromString(this.NumericUpDown1.Text) > 0.0)
        {
            this.Button3.Enabled = true;
            this.Button4.Enabled = true;
            this.Button6.Enabled = true;
            this.Button8.Enabled = true;
        }
        else
        {
            this.Button3.Enabled = false;
            this.Button4.Enabled = false;
            this.Button6.Enabled = false;
            this.Button8.Enabled = false;
        }
    }

    private void Button6_Click(object? sender, EventArgs e)
    {
        // Convert.ToByte is exact here because NumericUpDown5 has no decimal places and a range of
        // 0..3. Passing false asks the DLL to clear that bit, and the byte it returns replaces the
        // TextBox4 display.
        this.TextBox4.Text = Conversion.Hex(P1WriteBit(Convert.ToByte(this.NumericUpDown5.Value), false));
    }

    private void Button8_Click(object? sender, EventArgs e)
    {
        // Identical to Button6_Click except that true is passed, so the chosen bit is set instead
        // of cleared.
        this.TextBox4.Text = Conversion.Hex(P1WriteBit(Convert.ToByte(this.NumericUpDown5.Value), true));
    }
}
