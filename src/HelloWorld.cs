/*
 * Shows a message box with the running assembly's path, confirming that the button responds.
 */
namespace RadarToolsCorrect
{
    public class HelloWorld : GeneralButtonNeedWct
    {
        public HelloWorld() { }
        protected override void OnClick()
        {
            string loc = System.Reflection.Assembly.GetExecutingAssembly().Location;
            System.Windows.Forms.MessageBox.Show("It is working! PWD=" + loc);
        }
    }
}
