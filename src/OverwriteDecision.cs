/*
 * Overwrite choices from the prompt; the main window skips a file on No.
 */
namespace Decompress
{
  public enum OverwriteDecision
  {
    Yes = 0,
    No = 1
  }
}
