/*
 * Empty window whose size and title come only from InitializeComponent.
 */
using System.Windows.Forms;

namespace GPSPlayerInstaller {
    public partial class Form1 : Form {
        public Form1() {
            InitializeComponent();
        }
    }
}
