/*
 * Displays log messages either live from the shared application log or from a loaded file, through
 * a ListCollectionView that tracks the current item and supports filtering. IsRealtime and
 * Messages keep each other consistent: turning realtime on binds the shared log, and assigning
 * Messages recomputes IsRealtime by reference comparison with it. The filter commands set a text
 * expression and then run FilterCmd, which installs OnFilterMessage as the view's predicate. The
 * expression is parsed into a ParsedFilter on first use and cached until Filter changes. Open and
 * Save move messages through LogFile streams.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net;
using System.Windows.Data;
using System.Windows.Input;
using ZaltaVex.Licensing.Nlm.Core.v5;
using ZaltaVex.Licensing.Nlm.v5;
using Elrora.Shared;
using Elrora.Shared.Wpf.v5;
using System.Collections.ObjectModel;
using System.IO;

namespace ZaltaVex.Licensing.Nlm.Admin.v5
{
  public class LogViewModel : WindowViewModel
  {
    private readonly ApplicationViewModel _appModel;
    private ICommand _clearCmd;
    private string _filter;
    private ICommand _filterCmd;
    private ICollectionView _messagesView;

    public LogViewModel()
    {
      _appModel = StaticActivator.GetNamedViewModel<ApplicationViewModel>();
      // _isRealtime starts false, so this assignment runs the setter and binds Messages to the
      // shared log.
      IsRealtime = true;
    }

    public LogMessage CurrentMessage
    {
      get { return MessagesView.CurrentItem as LogMessage; }
      // Both accessors need MessagesView, which is null while Messages is null.
      set { MessagesView.MoveCurrentTo(value); }
    }

    public string Filter
    {
      get { return _filter; }
      set
      {
        if (_filter == value) return;
        _filter = value;
        // Clearing the cache makes OnFilterMessage reparse the next time it runs. The new text is
        // applied to the view through FilterCmd.
        _parsedFilter = null;
        OnPropertyChanged(() => Filter);
      }
    }

    private bool _isRealtime;

    public bool IsRealtime
    {
      get { return _isRealtime; }
      set
      {
        if (_isRealtime == value) return;
        _isRealtime = value;
        // The equality guard stops recursion with the Messages setter. Setting false assigns null,
        // the setter computes null == Log as false, and the nested assignment returns early.
        // Setting true works the same way.
        Messages = value ? _appModel.Log : null;
        OnPropertyChanged(() => IsRealtime);
      }
    }

    private ICommand _realtimeCmd;
    private ICommand _saveCmd;
    private ObservableCollection<LogMessage> _messages;

    public ObservableCollection<LogMessage> Messages
    {
      get { return _messages; }
      private set
      {
        if (_messages == value) return;
        _messages = value;
        // Dropping the cached view makes the next MessagesView read build one over the new
        // collection, which starts with no filter installed.
        _messagesView = null;
        OnPropertyChanged(() => Messages);
        OnPropertyChanged(() => MessagesView);

        // Load sets IsRealtime to false before assigning its copy, so the copy is never mistaken
        // for the shared log.
        IsRealtime = _messages == _appModel.Log;
      }
    }

    public ICollectionView MessagesView
    {
      get
      {
        if (_messagesView == null && Messages != null)
        {
          // CurrentChanged on the view is relayed as a CurrentMessage change so bindings follow
          // the cursor.
          _messagesView = new ListCollectionView(Messages);
          _messagesView.CurrentChanged += delegate { OnPropertyChanged(() => CurrentMessage); };
        }
        return _messagesView;
      }
    }

    public ICommand ClearCmd
    {
      get
      {
        if (_clearCmd == null)
          _clearCmd = new LambdaCommand(p => Messages.Clear(), p => IsRealtime);
        return _clearCmd;
      }
    }

    public ICommand FilterByErrorsCmd
    {
      get
      {
        if (_filterByErrorsCmd == null)
          _filterByErrorsCmd = new LambdaCommand(p =>
                                                 {
                                                   // The trailing + selects Error and every severity
                                                   // ordered at or above it.
                                                   Filter = ("!Error+");
                                                   FilterCmd.Execute(null);
                                                 });
        return _filterByErrorsCmd;
      }
    }

    private ICommand _filterByNoneCmd;
    private ICommand _filterByErrorsCmd;

    public ICommand FilterByNoneCmd
    {
      get
      {
        if (_filterByNoneCmd == null)
          _filterByNoneCmd = new LambdaCommand(p =>
                                               {
                                                 // A null filter makes OnFilterMessage accept every
                                                 // message.
                                                 Filter = (null);
                                                 FilterCmd.Execute(null);
                                               });
        return _filterByNoneCmd;
      }
    }

    public ICommand FilterCmd
    {
      get
      {
        // Needs a non-null MessagesView. Setting the Filter property hands OnFilterMessage to the
        // view as its predicate.
        if (_filterCmd == null) _filterCmd = new LambdaCommand(p => MessagesView.Filter = OnFilterMessage);
        return _filterCmd;
      }
    }

    private ICommand _filterByWarningsCmd;

    public ICommand FilterByWarningsCmd
    {
      get
      {
        if (_filterByWarningsCmd == null)
          _filterByWarningsCmd = new LambdaCommand(p =>
                                                   {
                                                     Filter = ("!Warning+");
                                                     FilterCmd.Execute(null);
                                                   });
        return _filterByWarningsCmd;
      }
    }

    private ICommand _openCmd;

    private ParsedFilter _parsedFilter;

    public ICommand OpenCmd
    {
      get
      {
        if (_openCmd == null)
        {
          _openCmd = new LambdaCommand(p =>
                                       {
                                         IOpenFileDialog od = CommonDialogs.CreateOpenFileDialog();
                                         // Pipe-separated description and pattern pairs: the log
                                         // extensions first, then all files.
                                         od.Filter = "Log Files (*.logx;*.log)|*.logx;*.log" + '|' + "All Files (*.*)|*.*";
                                         od.Title = "Open XML Log";
                                         // A false dialog result returns without loading.
                                         if (od.ShowDialog(View) == false) return;
                                         Load(od.OpenFile());
                                       });
        }
        return _openCmd;
      }
    }

    /// <summary>
    /// Reads the whole stream through LogFile, leaves realtime mode (which unbinds the shared log),
    /// then shows a copy of the loaded messages.
    /// </summary>
    public void Load(Stream stm)
    {
      LogFile log = new LogFile();
      log.Load(stm);
      IsRealtime = false;
      Messages = new ObservableCollection<LogMessage>(log.Messages);
    }

    public ICommand RealtimeCmd
    {
      get
      {
        if (_realtimeCmd == null)
        {
          _realtimeCmd = new LambdaCommand(p =>
                                           {
                                             // Rebinds to the shared log and discards any loaded
                                             // messages.
                                             IsRealtime = true;
                                           });
        }
        return _realtimeCmd;
      }
    }

    public ICommand SaveCmd
    {
      get
      {
        if (_saveCmd == null)
        {
          _saveCmd = new LambdaCommand(p =>
                                       {
                                         ISaveFileDialog sd = CommonDialogs.CreateSaveFileDialog();
                                         sd.Filter = "Log Files (*.logx;*.log)|*.logx;*.log";
                                         sd.Title = "Save XML Log";
                                         if (sd.ShowDialog(View) == false) return;
                                         LogFile log = new LogFile();
                                         // Saves every message in Messages, not only those that
                                         // pass the view's filter. The using block disposes the
                                         // output stream.
                                         foreach (LogMessage msg in Messages)
                                           log.Messages.Add(msg);
                                         using (Stream stm = sd.OpenFile())
                                           log.Save(stm);
                                       });
        }
        return _saveCmd;
      }
    }

    private bool OnFilterMessage(object message)
    {
      LogMessage msg = message as LogMessage;

      // A null or empty filter accepts every message without parsing.
      if (Filter == null || Filter.Length == 0) return true;

      if (_parsedFilter == null) _parsedFilter = new ParsedFilter(Filter);
      return _parsedFilter.IsMatch(msg);
    }

    /// <summary>
    /// Splits the filter on spaces, with backslash as the escape character. A token starting with #
    /// names a machine, $ a code, and ! a severity, where a trailing + means that severity and
    /// above. Any other token is text, and the last one wins. For example, "!Warning+ $E12 disk"
    /// keeps messages at Warning or above whose code contains E12 and whose text contains disk.
    /// </summary>
    private class ParsedFilter
    {
      private readonly string _textPattern;

      public ParsedFilter(string filter)
      {
        StringTokenizer st = new StringTokenizer(filter, new char[0]) {Deliminators = new char[] {' '}, EscapeChar = '\\'};
        while (st.Read())
        {
          st.Trim();
          if (st.StartsWith('#'))
          {
            Machine machine = Machine.Parse(st.Substring(1));
            _machines.Add(machine);
          }
          else if (st.StartsWith('$'))
          {
            _codes.Add(st.Substring(1));
          }
          else if (st.StartsWith('!'))
          {
            string str = st.Substring(1);
            if (str.EndsWith("+"))
            {
              str = str.Substring(0, str.Length - 1);
              // The + form parses case-insensitively, while the plain form below is
              // case-sensitive. Enum.Parse throws on an unknown name.
              MessageSeverity baseSeverity = (MessageSeverity) Enum.Parse(typeof (MessageSeverity), str, true);
              // Ranks severities by the numeric order of the MessageSeverity values.
              _severities.AddRange(
                Enum.GetValues(typeof(MessageSeverity)).Cast<MessageSeverity>().Where(p => p >= baseSeverity));
            }
            else
              _severities.Add((MessageSeverity) Enum.Parse(typeof (MessageSeverity), str));
          }
          else
          {
            // Each plain token overwrites the previous one, so only the last is kept.
            _textPattern = (st.Current);
          }
        }
      }

      private readonly List<Machine> _machines = new List<Machine>();
      private readonly List<MessageSeverity> _severities = new List<MessageSeverity>();
      private readonly List<string> _codes = new List<string>();

      /// <summary>
      /// The categories combine with AND; within a category, one matching entry is enough. Each
      /// empty category is skipped.
      /// </summary>
      public bool IsMatch(LogMessage msg)
      {
        // A message with null Text passes the text test.
        if (_textPattern != null && msg.Text != null &&
            msg.Text.IndexOf(_textPattern, StringComparison.InvariantCultureIgnoreCase) == -1) return false;
        if (_severities.Count > 0 && !_severities.Contains(msg.Severity)) return false;
        // Passes when any listed code occurs case-insensitively anywhere in the message code.
        if (_codes.Count > 0 &&
            _codes.Where(p => msg.Code.IndexOf(p, StringComparison.InvariantCultureIgnoreCase) > -1).Count() == 0) return false;
        // A filter machine matches when its name is a case-insensitive prefix of the message
        // machine's name and, if it lists addresses, one of them appears in the message's
        // addresses. Otherwise the next filter machine is tried.
        if (_machines.Count > 0)
        {
          bool machineMatched = false;
          foreach (Machine machine in _machines)
          {
            // Check the requested name against the log message's name
            if (msg.Machine.Name.StartsWith(machine.Name, StringComparison.InvariantCultureIgnoreCase))
            {
              // Check addresses against machine address if requested
              if (machine.Addresses.Length > 0)
              {
                // See if any of the message addresses matches any of the address value.
                foreach (IPAddress address in machine.Addresses)
                  if (msg.Machine.Addresses.Contains(address))
                  {
                    machineMatched = true;
                    break;
                  }

                // If we didn't find a match, then continue searching the filter machine's array
                if (!machineMatched) continue;

                break;
              }

              // There were no addresses to check, so we are done
              machineMatched = true;
              break;
            }
          }
          // No filter machine matched, so the message is excluded.
          if (!machineMatched) return false;
        }

        return true;
      }
    }
  }
}
