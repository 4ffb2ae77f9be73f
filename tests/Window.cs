using System;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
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

    public void Dispose()
    {
        this.Do(this.Form.Close);
        this.ui.Join();
    }
}
