namespace RadarToolsCorrect
{
  /// <summary>
  /// This is a general button for analysis that is dependant on WCT being installed.
  /// This is different than RadarToolsExtentions, since that 
  /// is only checking whether it has been installed, 
  /// and the download/install buttons need no dependancies on their requirements.
  /// </summary>
  public class GeneralButtonNeedWct : GeneralButton
  {
    protected override void OnUpdate()
    {
      // The button is enabled only when both flags are true.
      Enabled = mainExt.isEnabled && mainExt.isWctInstalled; // Test for both to prevent redundant calls to isEnabled
    }
  }
}
