/*
 * Runs one data exchange between the herd management unit and an external herd program, then
 * closes. The constructor parses the command line and starts connecting. When the connection
 * succeeds, OnVelosConnected picks a single job on taurus1 from the parsed flags. Progress and
 * connection events can arrive off the UI thread, so each handler marshals back with Invoke before
 * touching a control. Done, or a 60-second timer after a missing or old import file, closes
 * the form, and closing disposes the job and the connection.
 */
using System;
using System.Windows.Forms;
using com.obrovan.dweb.interfacing;
using Taupro;
using TaurusLibrary;
using TaurusLibrary.Domain;
using Action = System.Action;

namespace Taurus
{
  public partial class TauproForm : Form
  {
    private readonly VelosConnection _velosConnection;

    private CommandLineParser _parser => taurus1.Parser;

    private System.Threading.Timer _closeTimer;

    public TauproForm(string[] args)
    {
      InitializeComponent();

      // Subscribed before Connect so that progress raised by the first job is not missed.
      TaurusProgress.Current.Changed += taurus1_StateEvent;

      _velosConnection = new VelosConnection();
      _velosConnection.OnConnected += OnVelosConnected;
      _velosConnection.OnStateChanged += OnStateChange;
      _velosConnection.OnError += OnError;

      // Parsing must come before Connect, which reads the URL and credentials from the parser.
      _parser.Parse(args);

      // This results in the event OnVelosConnected when successful.
      _velosConnection.Connect(_parser.VelosUrl, _parser.Username, _parser.Password);
    }

    protected override void OnVisibleChanged(EventArgs e)
    {
      base.OnVisibleChanged(e);
      // Whenever visibility changes it is forced back to the inverse of the hidden flag, so a
      // hidden run never shows the window even after Show is called.
      Visible = !_parser.HiddenForm;
    }

    private void OnVelosConnected(VelosConnection connection)
    {
      OnStateChange("Device found");

      // Guards against a repeated connected event starting a second run while one is still active.
      if (!taurus1.IsRunning)
      {
        try
        {
          // The job reaches the unit through this shared channel, so it is set before any Execute
          // call.
          ServiceManager.Current.DWebChannel = connection.DWebChannelComponent.Channel;

          // Dump database
          if (_parser.Dump)
          {
            // Dump has no return, so after dumping the code still goes on to one of the jobs
            // below.
            taurus1.ExecuteDump();
          }

          // Do external file list
          if (_parser.ExternalListFilename != null)
          {
            taurus1.ExecuteExternalList();
            return;
          }

          //CSV commands
          if (_parser.Csv || _parser.Attention || _parser.Activity || _parser.Eating || _parser.Rumination)
          {
            taurus1.ExecuteCsv();
            return;
          }

          // Generate MS file
          if (_parser.GenerateMs)
          {
            taurus1.GenerateMs();
            return;
          }

          // Delpro command
          if (_parser.DeLaval || _parser.DelProSeparationOptions.DoSeparate)
          {
            taurus1.ExecuteDelpro();
            return;
          }

          // Move responder 1 to responder 2
          if (_parser.Responder1To2)
          {
            taurus1.ExecuteMoveResponder();
            return;
          }

          taurus1.ExecuteTaurus();
        }
        catch (Exception exception)
        {
          // A failing job does not close the form; its message stays in the status label.
          OnStateChange(exception.Message);
        }
      }
    }

    private void OnStateChange(string state)
    {
      // Before the handle exists Invoke cannot be used, so the text is set directly on the calling
      // thread.
      if (labelFound.InvokeRequired && labelFound.IsHandleCreated)
      {
        Invoke((Action) (() => OnStateChange(state)));
        return;
      }

      labelFound.Text = state;
    }

    private void OnError(ConnectionErrorCodes error)
    {
      // Codes not listed leave the suffix empty, so the label shows only the prefix.
      string errorString = "";
      switch (error)
      {
        case ConnectionErrorCodes.NoMainUnit:
          errorString = "Unit cannot be found.";
          break;
        case ConnectionErrorCodes.InvalidUserNamePassword:
          errorString = "Invalid username or password";
          break;
        case ConnectionErrorCodes.NoNetworkContact:
          errorString = "Invalid network";
          break;
        default:
          errorString = "";
          break;
      }

      OnStateChange("Making contact with device: " + errorString);
    }

    private void taurus1_StateEvent(TaurusProgressChangedArgs eventArgs)
    {
      int pos = 0;
      // Fixed stages are steps out of 9; for example WriteMilk sets the bar to 7 of 9.
      int max = 9;
      switch (eventArgs.State)
      {
        case State.ReadMs:
          UpdateLabel("Read requests", eventArgs);
          pos = 1;
          break;
        case State.ReadSynchronization: // Delay
          UpdateLabel("Synchronize", eventArgs);
          pos = 2;
          break;
        case State.ReadCow: // Read cow information
          UpdateLabel("Read cow information", eventArgs);
          pos = 3;
          break;
        case State.ReadFeed: // Read feed information
          UpdateLabel("Read feed information", eventArgs);
          pos = 4;
          break;
        case State.WriteCow: // Write cow information
          UpdateLabel("Write cow information", eventArgs);
          pos = 5;
          break;
        case State.WriteFeed: // Write feed information
          UpdateLabel("Write feed data", eventArgs);
          pos = 6;
          break;
        case State.WriteMilk: // Write milk information
          UpdateLabel("Write milk data", eventArgs);
          pos = 7;
          break;
        case State.WriteWeight: // Write weight information
          UpdateLabel("Write weight data", eventArgs);
          pos = 8;
          break;
        case State.ReadCsv: // Read animals.csv
          UpdateLabel("Reading animals.csv", eventArgs);
          // Streaming stages take their range from the event and replace the fixed 9 steps.
          pos = eventArgs.Position;
          max = eventArgs.MaxPosition;
          break;
        case State.WriteActivity:
          UpdateLabel("Write activity", eventArgs);
          pos = eventArgs.Position;
          max = eventArgs.MaxPosition;
          break;
        case State.WriteRumination:
          UpdateLabel("Write rumination", eventArgs);
          pos = eventArgs.Position;
          max = eventArgs.MaxPosition;
          break;
        case State.MoveResponder:
          UpdateLabel("Move responder 1 to responder 2: ", eventArgs);
          pos = eventArgs.Position;
          max = eventArgs.MaxPosition;
          break;
        case State.WriteEating:
          UpdateLabel("Write eating", eventArgs);
          pos = eventArgs.Position;
          max = eventArgs.MaxPosition;
          break;
        case State.NoImportFile:
          // This state and the three after it keep pos 0 and max 9, so the bar is reset to empty.
          StartCloseTimer("No import file found. Closing in {0} seconds.");
          break;
        case State.OldImportFile:
          StartCloseTimer("Old import file found. Its older than 3 days. Closing in {0} seconds.");
          break;
        case State.Done: // Finished
          CloseForm();
          break;
        case State.Failed: // Error
          UpdateLabel("Taurus failed. Please check error file.", eventArgs);
          break;
        default:
          // Any unlisted state fills the bar completely.
          pos = 9;
          max = 9;
          break;
      }

      UpdateProgressBar(0, max, pos);
    }

    private void UpdateLabelWithAutomaticCloseMessage(string message, int automaticCloseSeconds)
    {
      // The message's {0} placeholder receives the seconds; no event args are passed, so no
      // counter is appended.
      UpdateLabel(string.Format(message, automaticCloseSeconds), null);
    }

    private void StartCloseTimer(string message)
    {
      const int secondsToWait = 60;
      UpdateLabelWithAutomaticCloseMessage(message, secondsToWait);

      // The callback runs on a thread-pool thread, which is why CloseForm marshals to the UI
      // thread.
      var t = new System.Threading.Timer(state => CloseForm());
      // The field keeps a reference to the timer so it stays alive until it fires; an earlier one is
      // released.
      _closeTimer?.Dispose();
      _closeTimer = t;
      // A due time of 60000 ms with period 0 fires the callback once only.
      t.Change(secondsToWait * 1000, 0);
    }

    private void UpdateLabel(string text, TaurusProgressChangedArgs eventArgs)
    {
      if (labelProgress.InvokeRequired && labelProgress.IsHandleCreated)
      {
        Invoke((Action) (() =>UpdateLabel(text, eventArgs)));
        return;
      }

      string labelText = text;
      // The counter is added only when Counter is positive; with CurrentIndex 3 and Counter 10 the
      // text is followed directly by "3 / 10".
      if (eventArgs != null && eventArgs.Counter > 0)
      {
        labelText += $"{eventArgs.CurrentIndex} / {eventArgs.Counter}";
      }

      labelProgress.Text = labelText;
    }

    private void UpdateProgressBar(int min, int max, int pos)
    {
      if (progressBar1.InvokeRequired && progressBar1.IsHandleCreated)
      {
        Invoke((Action) (() => UpdateProgressBar(min, max, pos)));
        return;
      }

      // Minimum and Maximum are set before Value, and pos must fall within them or the setter
      // throws.
      progressBar1.Minimum = min;
      progressBar1.Maximum = max;
      progressBar1.Value = pos;
    }

    private void CloseForm()
    {
      if (InvokeRequired)
      {
        // Reached from the close timer and from progress events, which may run off the UI thread.
        Invoke(new Action(CloseForm));
        return;
      }

      Close();
    }

    private void TauproForm_Load(object sender, EventArgs e)
    {
      labelVersion.Text = "Version: 2020.1";
    }

    private void linkLabelSettings_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      // Shown modally, so the main window waits until the settings dialog closes.
      using (FormSettings form=new FormSettings())
      {
        form.ShowDialog();
      }
    }

    private void TauproForm_FormClosing(object sender, FormClosingEventArgs e)
    {
      // All are disposed here when the form closes, whether it closes from Done, the timer or
      // the user.
      taurus1.Dispose();
      _velosConnection.Dispose();
      _closeTimer?.Dispose();
    }
  }
}
