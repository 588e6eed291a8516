/*
 * Modal prompt asking whether one existing file should be overwritten. A button click records yes
 * or no and whether the choice covers every remaining conflict, then sets DialogResult to true.
 * The closing handler uses that flag to tell a real choice from the window being dismissed.
 */
using System.Windows;
using System.ComponentModel;
using System.Windows.Controls;
using System.IO;

namespace Decompress
{
  /// <summary>
  /// Interaction logic for FileOverwriteWindow.xaml
  /// </summary>
  public partial class FileOverwriteWindow: Window
  {
    private OverwriteDecision _decisionResult;
    private bool _decisionToAll;

    public FileOverwriteWindow(string fileName)
    {
      this.InitializeComponent();

      labelFileExists.Content = "File: " + fileName;
    }

    public OverwriteDecision DecisionResult
    {
      get
      {
        return _decisionResult;
      }
    }

    public bool DecisionToAll
    {
      get
      {
        return _decisionToAll;
      }
    }

    private void ButtonClick(object sender, RoutedEventArgs e)
    {
      // Only the two Yes buttons map to Yes; No, No to all and any other sender map to No.
      _decisionResult = (sender == buttonYesToAll || sender == buttonYes) ? OverwriteDecision.Yes : OverwriteDecision.No;
      _decisionToAll = (sender == buttonYesToAll || sender == buttonNoToAll);
      DialogResult = true;
    }

    private void WindowClosing(object sender, CancelEventArgs e)
    {
      if (DialogResult != true)
      {
        // Closed without a choice: overwrite nothing more while the program closes
        _decisionResult = OverwriteDecision.No;
        _decisionToAll = true;
        // Shutting down the whole application ends the extraction run, not only this prompt.
        Application.Current.Shutdown();
      }
    }
  }
}
