/*
 * Watches the chip's interrupt line and drives a status LED for the window. InterruptThread.Run
 * loops on its own thread; the window arms it with SetTDA, SetRead and ResetFirst and stops it
 * with SetKill, and each ring event on channel B calls OnInterrupt. TimerThread keeps a static
 * counter that Count raises. Each tick of its timer, started by Timer_Tick, turns the label red
 * and lowers the counter by one, or turns it grey once the counter is zero.
 */
using System.Threading;
using DeviceCom;
using System.Timers;
using System.Windows.Forms;
using System.Drawing;
using NewTDAExplorer;

public class Data
{
	public Data()
	{
    }

}



	
unsafe public class InterruptThread
{
   public event InterruptEventHandler OnInterrupt;

   private TDACom TDAInterrupt;
   private void* USBHandleChB;

   /// <summary>
   /// Kill, Read and first are written by the window's thread and read by the Run loop. Kill is
   /// only checked between waits, so a wait in progress must return before the loop can exit.
   /// </summary>
   private bool Kill = false;
   private bool Read = false;
   private bool first = false;

   public InterruptThread()
   {
      OnInterrupt = null;
   }

   public void SetKill()
   {
      this.Kill = true;
   }

   public void SetRead(bool value)
   {
      this.Read = value;
   }

   public void ResetFirst()
   {
      this.first = true;
   }

   public void SetTDA(TDACom TDA)
   {
      this.TDAInterrupt = TDA;
      // The chip's interrupt line is on channel B
      this.USBHandleChB = TDA.Get_USBHandle(2);
   }

   /// <summary>
   /// Waits for the interrupt line on channel B while reading and raises OnInterrupt for each
   /// interrupt, until SetKill.
   /// </summary>
   public void Run()
   {
      const uint EV_RING = 0x100;
      uint Event;
      while (!this.Kill)
      {
         if (this.Read)
         {
            if (this.first)
            {
               this.first = false;
               Module.FT_W32_SetCommMask(this.USBHandleChB, EV_RING);
            }
            Event = 0;
            Module.FT_W32_WaitCommEvent(this.USBHandleChB, &Event, null);
            if (((Event & EV_RING) != 0) && (this.OnInterrupt != null))
            {
               this.OnInterrupt();
            }
         }
         else
         {
            Thread.Sleep(20);
         }
      }
   }

}


public class TimerThread
{
   public static int counter = 0;
   private static System.Timers.Timer myTimer;
   static Label tmpLabel;

   public TimerThread(Label label)
   {
      tmpLabel = label;
      myTimer = new System.Timers.Timer();
      myTimer.Elapsed += new ElapsedEventHandler(OnTimedEvent);
      // Elapsed then runs on the label's thread, so the colour change needs no Invoke. The Stop
      // and Start in the handler keep ticks from overlapping.
      myTimer.SynchronizingObject = label;
   }

   public void Count()
   {
      counter++;
   }

   private static void OnTimedEvent(object source, ElapsedEventArgs e)
   {
      myTimer.Stop();
      if (counter > 0)
      {
      tmpLabel.BackColor = Color.Red;
      counter--;
      }
      else
      {
         tmpLabel.BackColor = Color.Gainsboro;
      }
      tmpLabel.Refresh();
      myTimer.Start();

   }

   public static void Timer_Tick()
   {
      myTimer.Interval = 40;
      myTimer.Start();
   }
}
