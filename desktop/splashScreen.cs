using System;
using System.Windows.Forms;

/*
 * Splash screen shown while the main screen fades in at the start of the program.
 */
namespace Lifestyle
{
    public partial class splashScreen : Form
    {
        public splashScreen()
        {
            InitializeComponent();
        }

        private void splashScreen_Load(object sender, EventArgs e)
        {
            timer.Start();
        }

        //Closes the splash screen once, about 8 seconds after load, the main screen shows
        private void timer_Tick(object sender, EventArgs e)
        {
            timer.Stop();
            Close();
        }
    }
}
