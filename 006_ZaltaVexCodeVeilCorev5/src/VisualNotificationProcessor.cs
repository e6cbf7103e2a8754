using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Infragistics.Win.UltraWinProgressBar;
using Elrora.Shared;
using ZaltaVex.CodeVeil.Startup;
using Elrora.Shared.Skinning;

namespace ZaltaVex.CodeVeil.Core.v5 {
  public class VisualNotificationProcessor : Form, INotificationProcessor {
    protected GradientPanel Body;
    protected GradientPanel Footer;
    bool CancelRequested;
    bool FinishedFlag;
    bool HasError;
    bool HasWarning;
    readonly Dictionary<int, VeilStatusControl> ThreadStatusControls = new Dictionary<int, VeilStatusControl>();
    GradientPanel BottomPanel;
    SkinnedPanel ContentPanel;
    Label StatusLabel;
    BufferedPanel StatusContainer;
    Button CloseButton;
    Button OpenFolderButton;
    Button OpenLogButton;
    UltraProgressBar OverallProgressBar;
    MenuStrip MainMenu;
    ToolStripMenuItem OptionsMenu;
    ToolStripMenuItem TopMostItem;
    ToolStripMenuItem ShowItemProgressItem;
    ToolStripMenuItem CloseOnDoneItem;
    ToolStripMenuItem BeepItem;

    private VisualNotificationProcessor()
      : base() {
    }

    void InitializeComponent() {
      Infragistics.Win.Appearance ap = new Infragistics.Win.Appearance();
      ComponentResourceManager resources = new ComponentResourceManager(typeof(VisualNotificationProcessor));
      Body = new GradientPanel();
      ContentPanel = new SkinnedPanel();
      OverallProgressBar = new UltraProgressBar();
      StatusLabel = new Label();
      StatusContainer = new BufferedPanel();
      BottomPanel = new GradientPanel();
      Footer = new GradientPanel();
      OpenLogButton = new Button();
      CloseButton = new Button();
      OpenFolderButton = new Button();
      MainMenu = new MenuStrip();
      OptionsMenu = new ToolStripMenuItem();
      TopMostItem = new ToolStripMenuItem();
      ShowItemProgressItem = new ToolStripMenuItem();
      CloseOnDoneItem = new ToolStripMenuItem();
      BeepItem = new ToolStripMenuItem();
      Body.SuspendLayout();
      ContentPanel.SuspendLayout();
      Footer.SuspendLayout();
      MainMenu.SuspendLayout();
      SuspendLayout();
      // 
      // Body
      // 
      Body.BackColor = SystemColors.Window;
      Body.BackColor2 = SystemColors.Control;
      Body.BackgroundImageLayout = ImageLayout.None;
      Body.Controls.Add(ContentPanel);
      Body.Dock = DockStyle.Fill;
      Body.ForeColor = Color.White;
      Body.GradientAngle = -90F;
      Body.Location = new Point(0, 0);
      Body.Name = "Body";
      Body.Size = new Size(624, 213);
      Body.TabIndex = 1;
      // 
      // ContentPanel
      // 
      ContentPanel.BackColor = Color.Transparent;
      ContentPanel.BackgroundImageLayout = ImageLayout.None;
      ContentPanel.Controls.Add(OverallProgressBar);
      ContentPanel.Controls.Add(StatusLabel);
      ContentPanel.Controls.Add(StatusContainer);
      ContentPanel.Dock = DockStyle.Fill;
      ContentPanel.ForeColor = Color.Black;
      ContentPanel.Location = new Point(0, 0);
      ContentPanel.Name = "skinnedPanel1";
      ContentPanel.Size = new Size(624, 213);
      ContentPanel.TabIndex = 1;
      // 
      // OverallProgressBar
      // 
      OverallProgressBar.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
      OverallProgressBar.BorderStyle = Infragistics.Win.UIElementBorderStyle.InsetSoft;
      ap.BackColor = Color.FromArgb(192, 0, 0);
      ap.BackColor2 = Color.Maroon;
      ap.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
      OverallProgressBar.FillAppearance = ap;
      OverallProgressBar.Location = new Point(16, 45);
      OverallProgressBar.Name = "totalOverallProgress";
      OverallProgressBar.Size = new Size(588, 25);
      OverallProgressBar.TabIndex = 9;
      OverallProgressBar.Text = "";
      OverallProgressBar.UseAppStyling = false;
      OverallProgressBar.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
      OverallProgressBar.Value = 50;
      OverallProgressBar.Visible = false;
      // 
      // StatusLabel
      // 
      StatusLabel.AutoSize = true;
      StatusLabel.Location = new Point(13, 18);
      StatusLabel.Name = "statusLabel";
      StatusLabel.Size = new Size(68, 13);
      StatusLabel.TabIndex = 7;
      StatusLabel.Text = "Processing...";
      // 
      // StatusContainer
      // 
      StatusContainer.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
      StatusContainer.AutoScroll = true;
      StatusContainer.BackgroundImageLayout = ImageLayout.None;
      StatusContainer.Location = new Point(16, 90);
      StatusContainer.Name = "logPanel";
      StatusContainer.Size = new Size(588, 102);
      StatusContainer.TabIndex = 6;
      // 
      // BottomPanel
      // 
      BottomPanel.BackColor = SystemColors.ControlDark;
      BottomPanel.BackColor2 = Color.White;
      BottomPanel.BackgroundImageLayout = ImageLayout.None;
      BottomPanel.Dock = DockStyle.Bottom;
      BottomPanel.GradientAngle = -90F;
      BottomPanel.Location = new Point(0, 213);
      BottomPanel.Name = "gradientPanel1";
      BottomPanel.Size = new Size(624, 3);
      BottomPanel.TabIndex = 21;
      // 
      // Footer
      // 
      Footer.BackColor2 = SystemColors.ControlLight;
      Footer.BackgroundImageLayout = ImageLayout.None;
      Footer.Controls.Add(OpenLogButton);
      Footer.Controls.Add(CloseButton);
      Footer.Controls.Add(OpenFolderButton);
      Footer.Controls.Add(MainMenu);
      Footer.Dock = DockStyle.Bottom;
      Footer.GradientFocus = 1F;
      Footer.GradientAngle = 90F;
      Footer.Location = new Point(0, 216);
      Footer.Name = "Footer";
      Footer.Size = new Size(624, 37);
      Footer.TabIndex = 0;
      // 
      // OpenLogButton
      // 
      OpenLogButton.Location = new Point(4, 6);
      OpenLogButton.Name = "cancelButton";
      OpenLogButton.Size = new Size(100, 25);
      OpenLogButton.TabIndex = 1;
      OpenLogButton.Text = "&Details...";
      OpenLogButton.UseVisualStyleBackColor = true;
      OpenLogButton.Click += cancelDetails;
      // 
      // CloseButton
      // 
      CloseButton.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
      CloseButton.DialogResult = DialogResult.Cancel;
      CloseButton.Location = new Point(512, 6);
      CloseButton.Name = "okButton";
      CloseButton.Size = new Size(100, 25);
      CloseButton.TabIndex = 0;
      CloseButton.Text = "&Accept";
      CloseButton.UseVisualStyleBackColor = true;
      CloseButton.Click += OkButtonClicked;
      // 
      // OpenFolderButton
      // 
      OpenFolderButton.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
      OpenFolderButton.Location = new Point(356, 6);
      OpenFolderButton.Name = "browseButton";
      OpenFolderButton.Size = new Size(150, 25);
      OpenFolderButton.TabIndex = 3;
      OpenFolderButton.Text = "&Browse Target Folder";
      OpenFolderButton.UseVisualStyleBackColor = true;
      OpenFolderButton.Click += BrowseTargetFolder;
      // 
      // MainMenu
      // 
      MainMenu.BackColor = Color.Transparent;
      MainMenu.Dock = DockStyle.None;
      MainMenu.Items.AddRange(new ToolStripItem[] { OptionsMenu });
      MainMenu.Location = new Point(107, 7);
      MainMenu.Name = "menuStrip1";
      MainMenu.Size = new Size(161, 24);
      MainMenu.TabIndex = 10;
      MainMenu.Text = "menuStrip1";
      // 
      // OptionsMenu
      // 
      OptionsMenu.DropDownItems.AddRange(new ToolStripItem[] {
            TopMostItem,
            ShowItemProgressItem,
            CloseOnDoneItem,
            BeepItem});
      OptionsMenu.Name = "optionsToolStripMenuItem";
      OptionsMenu.Size = new Size(61, 20);
      OptionsMenu.Text = "&Options...";
      // 
      // TopMostItem
      // 
      TopMostItem.Name = "onTopToolStripMenuItem";
      TopMostItem.Size = new Size(178, 22);
      TopMostItem.Text = "Show this window on &top";
      TopMostItem.Click += ShowOnTopClicked;
      // 
      // ShowItemProgressItem
      // 
      ShowItemProgressItem.Name = "showItemProgressToolStripMenuItem";
      ShowItemProgressItem.Size = new Size(178, 22);
      ShowItemProgressItem.Text = "Show i&tem progress";
      ShowItemProgressItem.Click += ShowItemProgressClicked;
      // 
      // CloseOnDoneItem
      // 
      CloseOnDoneItem.Name = "closeWhenCompletedToolStripMenuItem";
      CloseOnDoneItem.Size = new Size(178, 22);
      CloseOnDoneItem.Text = "Close when completed";
      CloseOnDoneItem.Click += CloseWhenCompletedClicked;
      // 
      // BeepItem
      // 
      BeepItem.Name = "beepOnCompletionToolStripMenuItem";
      BeepItem.Size = new Size(178, 22);
      BeepItem.Text = "&Beep when completed";
      BeepItem.Click += beepOnCompletionToolStripMenuItem_Click;
      // 
      // VisualNotificationProcessor
      // 
      ClientSize = new Size(624, 253);
      Controls.Add(Body);
      Controls.Add(this.BottomPanel);
      Controls.Add(Footer);
      Icon = ((Icon)(resources.GetObject("$this.Icon")));
      MainMenuStrip = this.MainMenu;
      MinimumSize = new Size(529, 240);
      Name = "VisualNotificationProcessor";
      StartPosition = FormStartPosition.CenterScreen;
      Text = "CodeVeil \"Prinovel\"";
      Body.ResumeLayout(false);
      ContentPanel.ResumeLayout(false);
      ContentPanel.PerformLayout();
      Footer.ResumeLayout(false);
      Footer.PerformLayout();
      MainMenu.ResumeLayout(false);
      MainMenu.PerformLayout();
      ResumeLayout(false);
    }

    public INotificationProcessor NextProcessor {
      get { return ChainedProcessor; }
      set { ChainedProcessor = value; }
    }

    public bool IsMultiThreaded {
      get { return MultiThreadEnabled; }
      set {
        MultiThreadEnabled = value;
        if (ChainedProcessor != null)
          MultiThreadEnabled = value;
      }
    }
    INotificationProcessor ChainedProcessor;
    bool MultiThreadEnabled;
    bool ItemProgressEnabled;
    public bool ShowItemProgress {
      get { return ItemProgressEnabled; }
      set {
        ItemProgressEnabled = value;
        ShowProgressOfCurrentItems(value);
      }
    }
    public string LogPath {
      get { return LogFilePath; }
      set { LogFilePath = value; }
    }
    string LogFilePath;
    public string TargetFolder {
      get { return TargetFolderPath; }
      set { TargetFolderPath = value; }
    }
    string TargetFolderPath;
    public bool CloseWhenDone {
      get { return CloseOnDone; }
      set { CloseOnDone = value; }
    }
    bool CloseOnDone;
    public bool BeepOnCompletion {
      get { return BeepEnabled; }
      set { BeepEnabled = value; }
    }
    bool BeepEnabled;
    public bool IsFinished {
      get { return FinishedFlag; }
      set {
        FinishedFlag = value;
        if (ChainedProcessor != null)
          ChainedProcessor.IsFinished = value;
        
        // Close-when-done is honored only if no error or warning was reported, so problems stay on
        // screen.
        if (CloseOnDone && !HasError && !HasWarning) {
          CanClose = true;
          if (InvokeRequired)
            Invoke(new MethodInvoker(Close));
          else
            Close();
        }
      }
    }
    public IntPtr ParentWindow {
      get { return ParentHandle; }
      set { ParentHandle = value; }
    }
    IntPtr ParentHandle;
    /// <summary>
    /// Closing before completion asks for confirmation. "No" keeps the form open; "Yes" sets
    /// CancelRequested, which workers see through ShouldCancelProgress.
    /// </summary>
    protected override void OnClosing(CancelEventArgs e) {
      base.OnClosing(e);
      if (!CanClose) {
        if (MessageBoxEx.Show(this, null, "Cancel Veil Processing Now?", "Cancel", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) {
          e.Cancel = true;
          return;
        }
        CancelRequested = true;
        CanClose = true;
        this.Hide();
      }
    }
    bool CanClose;

    public static VisualNotificationProcessor Create(Action<VisualNotificationProcessor> startup) {
      var context = new StartupContext();
      context.Startup = startup;
      // The form is built and owned by its own "DisplayThread" so it stays responsive while the
      // caller works. This call blocks until that thread signals Done, so the returned instance
      // already has its controls and handles.
      var thread = new Thread(new ParameterizedThreadStart(InitializeControls));
      thread.Name = "DisplayThread";
      thread.Start(context);
      context.Done.WaitOne();
      return context.Result;
    }
    delegate void ItemProgressUpdateHandler(string item, int progress, int maxProgress, NotificationLevel statusLevel, int id);
    public void UpdateOverallProgress(string status, int progress, int maxProgress, NotificationLevel statusLevel, int threadId) {
      if (IsDisposed)
        return;
      // A progress and maximum of -1 at Success or lower with threadId -1 is the completion
      // signal. It sets CanClose first so the closing prompt is skipped.
      if (maxProgress == progress && progress == -1 && statusLevel <= NotificationLevel.Success && threadId == -1) {
        CanClose = true;
        if (!Visible || (CloseOnDone && !HasError && !HasWarning))
          Close();
      }
      if (InvokeRequired) {
        // Only a visible form is updated. The form can be disposed between this check and Invoke,
        // hence the ignored ObjectDisposedException.
        if (Visible) {
          try {
            Invoke(new ItemProgressUpdateHandler(UpdateOverallProgress), new object[] { 
            status, progress, maxProgress, statusLevel, threadId
          });
          } catch (ObjectDisposedException) { }
        }
        // Forwarding happens on the calling thread, after the blocking Invoke has returned.
        if (ChainedProcessor != null)
          ChainedProcessor.UpdateOverallProgress(status, progress, maxProgress, statusLevel, threadId);
        return;
      }
      // The error and warning flags are never cleared. Once set, close-when-done is suppressed and
      // the overall bar keeps the error or warning colors.
      if (statusLevel == NotificationLevel.Error)
        HasError = true;
      if (statusLevel == NotificationLevel.Warning)
        HasWarning = true;
      if (statusLevel <= NotificationLevel.Success && threadId == -1) {
        StatusLabel.Text = status;
        StatusLabel.Refresh();
        if (maxProgress == progress && progress == -1) {
          CloseButton.Enabled = true;
          CloseButton.Text = "&Close";
          AcceptButton = CloseButton;
          CanClose = true;
          if (CloseOnDone && !HasError && !HasWarning)
            Close();
        }
      }
      // threadId -1 is the overall status line. Only ids of 0 and up get a per-worker row here,
      // while UpdateItemProgress also gives -1 a row.
      if (threadId >= 0) {
        VeilStatusControl threadLog = GetThreadLog(threadId);
        threadLog.UpdateOverallProgress(status, progress, maxProgress, statusLevel);
      }
      UpdateTotalOverallProgress();
    }
    public void UpdateItemProgress(string item, int progress, int maxProgress, NotificationLevel statusLevel, int threadId) {
      if (IsDisposed)
        return;
      if (InvokeRequired) {
        if (Visible) {
          try {
            Invoke(new ItemProgressUpdateHandler(UpdateItemProgress), new object[] {
            item, progress, maxProgress, statusLevel, threadId
          });
          } catch (ObjectDisposedException) { }
        }
        if (ChainedProcessor != null)
          ChainedProcessor.UpdateItemProgress(item, progress, maxProgress, statusLevel, threadId);
        return;
      }
      if (statusLevel == NotificationLevel.Error)
        HasError = true;
      if (statusLevel == NotificationLevel.Warning)
        HasWarning = true;
      if (threadId >= -1) {
        VeilStatusControl threadLog = GetThreadLog(threadId);
        threadLog.UpdateItemProgress(item, progress, maxProgress, statusLevel);
      }
    }
    public bool ShouldCancelProgress() {
      if (CancelRequested)
        return true;
      if (ChainedProcessor != null && ChainedProcessor.ShouldCancelProgress())
        return true;
      return false;
    }
    public void UpdateTotalOverallProgress() {
      if (InvokeRequired) {
        Invoke(new MethodInvoker(UpdateTotalOverallProgress));
        return;
      }
      // The overall bar appears only with two or more rows. It sums all rows, e.g. rows at 3/10
      // and 5/20 show 8/30.
      if (ThreadStatusControls.Count < 2) {
        return;
      }
      OverallProgressBar.Visible = true;
      int totalMaxProgress = 0;
      int totalProgress = 0;
      foreach (KeyValuePair<int, VeilStatusControl> log in ThreadStatusControls) {
        totalMaxProgress += log.Value.MaxProgress;
        totalProgress += log.Value.Progress;
      }
      // Values are compared first so that unchanged totals cause no repaint.
      if (OverallProgressBar.Maximum != totalMaxProgress)
        OverallProgressBar.Maximum = totalMaxProgress;
      if (OverallProgressBar.Value != totalProgress)
        OverallProgressBar.Value = totalProgress;
      ApplyProgressBarColors(OverallProgressBar, HasError, HasWarning);
    }
    delegate void ItemProgressVisibilityHandler(bool value);
    void ShowProgressOfCurrentItems(bool value) {
      ItemProgressEnabled = value;
      if (ShowItemProgressItem == null)
        return;
      if (InvokeRequired) {
        // BeginInvoke does not wait, so a worker setting this never blocks on the UI thread.
        this.BeginInvoke(new ItemProgressVisibilityHandler(ShowProgressOfCurrentItems), new object[] { value });
        return;
      }
      ShowItemProgressItem.Checked = value;
      foreach (KeyValuePair<int, VeilStatusControl> item in ThreadStatusControls) {
        item.Value.ShowItemProgress(value);
      }
    }

    private static void InitializeControls(object state) {
      var context = state as StartupContext;
      context.Result = new VisualNotificationProcessor();
      context.Result.InitializeControls(context.Done, context.Startup);
    }

    void InitializeControls(ManualResetEvent done, Action<VisualNotificationProcessor> startup) {
      AutoScaleMode = AutoScaleMode.None; 

      Font = new Font("Segoe UI", 9);
      InitializeComponent();
      startup(this);
      StatusLabel.Font = new Font(FontManager.GetPublicSans(Font), 13, FontStyle.Bold);
      CancelButton = CloseButton;
      // With CancelButton set, Escape and clicks both go through OkButtonClicked rather than
      // ending the form through a dialog result.
      CloseButton.DialogResult = DialogResult.None;
      Footer.BackColor = Theme.Current.FooterGradientColor1;
      Footer.BackColor2 = Theme.Current.FooterGradientColor2;
      Footer.ForeColor = Theme.Current.FooterBorderColor;
      ApplyProgressBarColors(OverallProgressBar, false, false);
      // Handles must exist before done.Set(); until then InvokeRequired would report false on
      // worker threads and calls would not be marshaled.
      CreateControl();

      InitializeControlsRecursive(this.Controls);
      ShowProgressOfCurrentItems(ItemProgressEnabled);

      CloseOnDoneItem.Checked = CloseOnDone;
      TopMostItem.Checked = Bootstrap.Initializer.CachedSettings.ShowWarnings;
      BeepItem.Checked = BeepEnabled;
      ShowItemProgressItem.Checked = ItemProgressEnabled;

      done.Set();
      this.Activate();
    }

    private void InitializeControlsRecursive(ICollection controls) {
      foreach (Control control in controls) {
        control.CreateControl();
        InitializeControlsRecursive(control.Controls);
      }
    }

    
    private VeilStatusControl GetThreadLog(int threadId) {
      // Without multithreading every id maps to row 0, so there is only one status row.
      if (!MultiThreadEnabled) {
        threadId = 0;
      }
      VeilStatusControl threadLog;
      if (!ThreadStatusControls.TryGetValue(threadId, out threadLog)) {
        threadLog = new VeilStatusControl(ItemProgressEnabled);
        threadLog.Dock = DockStyle.Top;
        ThreadStatusControls.Add(threadId, threadLog);
        StatusContainer.Controls.Add(threadLog);
        // The window grows for rows 2 to 5. After that, StatusContainer scrolls instead.
        if (ThreadStatusControls.Count > 1 && ThreadStatusControls.Count < 6) {
          Height += threadLog.Height;
          // DoEvents pumps pending messages, so other queued updates may run before this method
          // returns.
          Application.DoEvents();
          Update();

        }
      }
      return threadLog;
      }
    /// <summary>
    /// Before completion this button requests cancellation and disables itself. At completion it
    /// becomes "&amp;Close" and closes the form.
    /// </summary>
    private void OkButtonClicked(object sender, EventArgs e) {
      if (CanClose) {
        this.Close();
        return;
      }
      CancelRequested =true;
      CloseButton.Enabled = false;
      
    }
    private void cancelDetails(object sender, EventArgs e) {
        //User requested to see log. If the appliation has not defined
        //a readable log file, we will do thing except let the user know
        //about the issue.
        if (LogFilePath == null) {
            MessageBoxEx.Show(this, 
                "Log file not found",
                "Sorry, no log file has been generated yet. If you would like to see this log, your application developer needs to let CodeVeil know where it should be created on user machines.",
                "Message",
                MessageBoxButtons.OK,
                MessageBoxIcon.Hand
                );
            return;
        }
        
        try {
            SystemServices.StartProcess(LogFilePath);
        }
        catch (Exception ex) {
            SystemServices.HandleException(this, ex);
        }
        
    }

    private void BrowseTargetFolder(object sender, EventArgs e) {
      try {
        SystemServices.OpenFolder("Select a folder", TargetFolderPath);
      } catch (Exception ex) {
        SystemServices.HandleException(this, ex);
      }
    }
    private void CloseWhenCompletedClicked(object sender, EventArgs e) {
        CloseOnDoneItem.Checked = !CloseOnDoneItem.Checked;
        CloseOnDone = CloseOnDoneItem.Checked;
        Bootstrap.Initializer.CachedSettings.EnableEncryption = CloseOnDoneItem.Checked;
      }
      private void ShowOnTopClicked(object sender, EventArgs e) {
        TopMostItem.Checked = !TopMostItem.Checked;
        TopMost = TopMostItem.Checked;
        Bootstrap.Initializer.CachedSettings.ShowWarnings = TopMostItem.Checked;
      }
      private void ShowItemProgressClicked(object sender, EventArgs e) {
        ShowItemProgressItem.Checked = !ShowItemProgressItem.Checked;
        this.ShowProgressOfCurrentItems(ShowItemProgressItem.Checked);
      }
      private void beepOnCompletionToolStripMenuItem_Click(object sender, EventArgs e) {
        BeepItem.Checked = !BeepItem.Checked;
        BeepOnCompletion = BeepItem.Checked;
        Bootstrap.Initializer.CachedSettings.UseCache = BeepItem.Checked;
      }

    internal static void ApplyProgressBarColors(UltraProgressBar progressBar, bool errorOccurred, bool warningOccurred) {
      Color color;
      Color color2;
      // Error takes precedence over warning.
      if (errorOccurred) {
        color = Color.Crimson;
        color2 = Color.Maroon;
      } else if (warningOccurred) {
        color = Theme.Current.WarningColor1;
        color2 = Theme.Current.WarningColor2;
      } else {
        color = Theme.Current.ProgressColor1;
        color2 = Theme.Current.ProgressColor2;
      }
      // Only BackColor is compared. A change to BackColor2 alone would not be applied.
      if (progressBar.FillAppearance.BackColor != color) {
        progressBar.FillAppearance.BackColor = color;
        progressBar.FillAppearance.BackColor2 = color2;
      }
      
    }

    /// <summary>
    /// Carries the startup callback to the display thread and the built form back. Done is signaled
    /// once.
    /// </summary>
    private class StartupContext {
      internal VisualNotificationProcessor Result;
      internal Action<VisualNotificationProcessor> Startup;
      internal readonly ManualResetEvent Done = new ManualResetEvent(false);
    }
  }
 }
