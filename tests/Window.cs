using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DeviceCom;
using NewTDAExplorer;
using Xunit;

// One window, one chip: the tests share the stand-in's chip and run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The program's window, started as Module.Main starts it, on a thread of its own that runs its
/// message loop. Tests reach its controls through Get and act on its thread through Do.
/// </summary>
public class Window : IDisposable
{
    public ExplorerGUI Form;
    private readonly Thread ui;

    public Window()
    {
        var shown = new ManualResetEvent(false);
        this.ui = new Thread(() =>
        {
            this.Form = new ExplorerGUI(1000);
            this.Form.Shown += (s, e) => shown.Set();
            Application.Run(this.Form);
        });
        this.ui.SetApartmentState(ApartmentState.STA);
        this.ui.Start();
        Assert.True(shown.WaitOne(30000), "the window did not open");
    }

    public T Get<T>(string name)
    {
        return (T)typeof(ExplorerGUI).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(this.Form);
    }

    public void Do(Action action)
    {
        this.Form.Invoke(action);
    }

    public string Text(string name)
    {
        string text = null;
        this.Do(() => text = this.Get<Control>(name).Text);
        return text;
    }

    /// <summary>
    /// Opens tab Tab, puts Text into each named field and clicks the button, as a user would.
    /// </summary>
    public void Click(int Tab, string button, params string[] fieldsAndTexts)
    {
        this.Do(() =>
        {
            this.Get<TabControl>("tabControl1").SelectedIndex = Tab;
            for (int i = 0; i < fieldsAndTexts.Length; i += 2)
            {
                this.Get<Control>(fieldsAndTexts[i]).Text = fieldsAndTexts[i + 1];
            }
            Control control = this.Get<Control>(button);
            if (control is Button)
            {
                ((Button)control).PerformClick();
            }
            else
            {
                // A check box has no PerformClick: a user's click runs its OnClick
                typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });
            }
        });
    }

    /// <summary>
    /// Names a new file of received messages, one a line, and resets the chip with Reset_Button.
    /// </summary>
    public void Reset(params string[] messages)
    {
        string file = Path.GetTempFileName();
        File.WriteAllLines(file, messages);
        Environment.SetEnvironmentVariable("TDA5230_RX", file);
        this.Click(1, "Reset_Button");
        Thread.Sleep(350);
    }

    /// <summary>
    /// Writes data to the chip's register at address, or reads it without data, through the
    /// window's TDACom and without logging.
    /// </summary>
    public unsafe sbyte Chip(TDARegisters address, sbyte? data = null)
    {
        sbyte[] value = { data ?? 0 };
        TDACom tda = this.Get<TDACom>("myTDA");
        this.Do(() =>
        {
            fixed (sbyte* p = value)
            {
                if (data.HasValue)
                {
                    tda.WriteRegister((sbyte)address, *p);
                }
                else
                {
                    tda.ReadRegister((sbyte)address, p);
                }
            }
        });
        return value[0];
    }

    public void Dispose()
    {
        this.Do(this.Form.Close);
        this.ui.Join();
    }
}
