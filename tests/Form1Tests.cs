/*
 * Drives the main form through its controls to check its board and port 1 behaviour. Each test
 * first sets the board count in the USBIO_BOARDS environment variable, then builds and shows the
 * form, then clicks buttons and reads back text boxes and enabled flags.
 */
namespace USBIODLLDemoVB.NET.Tests;

using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

// Form1 as Main builds it, shown; the board is the stand-in of stubs/, its count set by USBIO_BOARDS.
public class Form1Tests
{
    /// <summary>
    /// The variable is set before the form is built so that showing it, which raises Load, sees
    /// that count. DoEvents then handles the messages still queued.
    /// </summary>
    private static Form1 Open(string boards)
    {
        Environment.SetEnvironmentVariable("USBIO_BOARDS", boards);
        Form1 form = new Form1();
        form.Show();
        Application.DoEvents();
        return form;
    }

    /// <summary>
    /// Only the form's direct child controls are searched. A missing name gives null, which fails
    /// at the first property read.
    /// </summary>
    private static T Get<T>(Form form, string name) where T : Control => (T)form.Controls[name];

    private static readonly bool[] AllEnabled = { true, true, true, true }, NoneEnabled = { false, false, false, false };

    /// <summary>
    /// The order of these names matches the positions compared against AllEnabled and NoneEnabled.
    /// </summary>
    private static bool[] Port1ButtonsEnabled(Form form) =>
        new[] { "Button3", "Button4", "Button6", "Button8" }.Select(name => Get<Button>(form, name).Enabled).ToArray();

    private static void RecheckBoards(Form form)
    {
        NumericUpDown boardNumber = Get<NumericUpDown>(form, "NumericUpDown1");
        // OnClick is protected, so it is called by reflection to raise Click as a user click
        // would. Changing the variable alone has no effect until this recheck.
        typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
            .Invoke(boardNumber, new object[] { EventArgs.Empty });
    }

    [Fact]
    public void StartShowsTheTitledWindowWithItsIcon()
    {
        using Form1 form = Open("1");
        Assert.Equal("USBIODLLDemoTest", form.Text);
        Assert.Equal(16, form.Icon.Width);
    }

    [Fact]
    public void LoadWithOneBoardEnablesPort1()
    {
        using Form1 form = Open("1");
        Assert.Equal(1m, Get<NumericUpDown>(form, "NumericUpDown1").Value);
        Assert.Equal(AllEnabled, Port1ButtonsEnabled(form));
        Assert.False(Get<Button>(form, "Button1").Enabled);
    }

    [Fact]
    public void BoardNumberClickFollowsPluggingInAndPullingOut()
    {
        using Form1 form = Open("0");
        Assert.Equal(NoneEnabled, Port1ButtonsEnabled(form));
        Environment.SetEnvironmentVariable("USBIO_BOARDS", "1");
        RecheckBoards(form);
        Assert.Equal(1m, Get<NumericUpDown>(form, "NumericUpDown1").Value);
        Assert.Equal(AllEnabled, Port1ButtonsEnabled(form));
        Environment.SetEnvironmentVariable("USBIO_BOARDS", "0");
        RecheckBoards(form);
        Assert.Equal(0m, Get<NumericUpDown>(form, "NumericUpDown1").Value);
        Assert.Equal(NoneEnabled, Port1ButtonsEnabled(form));
    }

    [Fact]
    public void P1WriteShowsHexAndP1ReadReadsItBack()
    {
        using Form1 form = Open("1");
        // 12 should show as "C" in hex and read back as "12"; 5 shows and reads back as "5".
        foreach (int value in new[] { 12, 5 })
        {
            Get<NumericUpDown>(form, "NumericUpDown3").Value = value;
            Get<Button>(form, "Button3").PerformClick();
            Assert.Equal(value.ToString("X"), Get<TextBox>(form, "TextBox4").Text);
            Get<Button>(form, "Button4").PerformClick();
            Assert.Equal(value.ToString(), Get<TextBox>(form, "TextBox2").Text);
        }
    }

    [Fact]
    public void P1WriteBitSetsAndClearsOnlyTheChosenBit()
    {
        using Form1 form = Open("1");
        // 5 is 0101. Setting bit 3 gives 1101, which is 13, or "D". Clearing bit 0 then gives
        // 1100, which is 12, or "C", and reading it back shows "12".
        Get<NumericUpDown>(form, "NumericUpDown3").Value = 5;
        Get<Button>(form, "Button3").PerformClick();
        Get<NumericUpDown>(form, "NumericUpDown5").Value = 3;
        Get<Button>(form, "Button8").PerformClick();
        Assert.Equal("D", Get<TextBox>(form, "TextBox4").Text);
        Get<NumericUpDown>(form, "NumericUpDown5").Value = 0;
        Get<Button>(form, "Button6").PerformClick();
        Assert.Equal("C", Get<TextBox>(form, "TextBox4").Text);
        Get<Button>(form, "Button4").PerformClick();
        Assert.Equal("12", Get<TextBox>(form, "TextBox2").Text);
    }
}
