/*
 * Extracts the archive named by the first command-line argument into the archive's own folder,
 * using the 7-Zip library beside the executable. If the archive has more than one top-level entry,
 * output goes into a folder named after the archive. Extraction events update the window, ask
 * about overwrites and shut the application down when done.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using SharpSevenZip;
using SharpSevenZip.EventArguments;
using System.IO;
using System.Collections.ObjectModel;
using System.Text.RegularExpressions;

namespace Decompress
{
  /// <summary>
  /// Interaction logic for MainWindow.xaml
  /// </summary>
  public partial class MainWindow: Window
  {
    private OverwriteDecision? _storedOverwiteDecision;
    private bool _decisionToAll;

    public MainWindow()
    {
      InitializeComponent();

      try
      {
        // Getting the full path of 7-Zip library
        string applicationPath = AppDomain.CurrentDomain.GetAssemblies().Where(assembly => assembly.CodeBase.EndsWith(".exe")).Select(assembly => System.IO.Path.GetDirectoryName(assembly.CodeBase.Replace(@"file:///", ""))).FirstOrDefault();
        string libraryFileName = applicationPath + @"\7z.dll";

        // Setting path of 7-Zip library
        SharpSevenZipBase.SetLibraryPath(libraryFileName);

        // With no arguments the library path is still set, but the window stays idle.
        if (App.CommandLineArguments.Length == 0)
          return;

        // Obtaining archive path from command line
        string archiveFileName = App.CommandLineArguments[0];

        // Showing archive being extracted
        Title = "Extracting: \"" + App.CommandLineArguments[0] + "\"...";

        // Extracting current archive file
        string outDirectory = System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(archiveFileName));
        SharpSevenZipExtractor extractor = new SharpSevenZipExtractor(archiveFileName);

        // Entries Docs\a.txt and Docs\b.txt share the root Docs and extract beside the archive.
        // Entries a.txt and b.txt in data.zip extract into a data folder.
        if (!IsSingleFileOrSingleRootFolder(extractor.ArchiveFileData))
          outDirectory += @"\" + System.IO.Path.GetFileNameWithoutExtension(archiveFileName);

        // Associating event handlers
        extractor.Extracting += Extracting;

        extractor.FileExtractionStarted += FileExtractionStarted;
        extractor.FileExists += FileExists;
        extractor.ExtractionFinished += ExtractionFinished;
        // Extraction runs in the background, so the constructor returns and the handlers fire
        // while the window is shown.
        extractor.BeginExtractArchive(outDirectory);
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.ToString());
        throw;
      }
    }

    #region Decompress events

    private void FileExtractionStarted(object sender, FileInfoEventArgs e)
    {
      // Setting current file's extraction status
      labelCurrentFile.Content = string.Format("Current File: {0}", e.FileInfo.FileName);
    }

    private void Extracting(object sender, SharpSevenZip.EventArguments.ProgressEventArgs e)
    {
      // Updating extraction progress bar
      progressBarTotal.Value += e.PercentDelta;
    }

    private void FileExists(object sender, FileOverwriteEventArgs e)
    {
      // Asking user for a decision
      FileOverwriteWindow window;

      // Once a to-all choice is stored, the prompt is skipped and that decision is reused for
      // every later conflict.
      if (!_decisionToAll)
      {
        window = new FileOverwriteWindow(e.FileName);
        window.Owner = this;
        window.ShowDialog();

        _storedOverwiteDecision = window.DecisionResult;
        _decisionToAll = window.DecisionToAll;
      }

      // Clearing FileName tells the extractor to skip this file; a Yes leaves it unchanged, so the
      // file is overwritten.
      if (_storedOverwiteDecision == OverwriteDecision.No)
        e.FileName = null;
    }

    private void ExtractionFinished(object sender, EventArgs e)
    {
      ((SharpSevenZipExtractor)sender).Dispose();
      Application.Current.Shutdown();
    }

    private static bool IsSingleFileOrSingleRootFolder(ReadOnlyCollection<ArchiveFileInfo> archiveFileData)
    {
      if (archiveFileData.Count <= 1)
        return true;

      string rootDirectory = null;

      foreach (var fileDatum in archiveFileData)
      {
        // This takes the text before the first backslash. A root file matches by its whole name,
        // so two different root files return false here. The else branch is reached only when a
        // name is empty or starts with a backslash.
        var directory = Regex.Match(fileDatum.FileName, @"^[^\\]+");

        if (directory.Success)
        {
          if (rootDirectory == null)
            rootDirectory = directory.Value;
          else if (rootDirectory != directory.Value)
            return false;
        }
        else // There are root files
          return false;
      }

      return true;
    }
    #endregion
  }
}
