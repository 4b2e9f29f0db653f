namespace BelveTro.ControlPanel.Opcije
{
    public partial class CalneRaForm : PanelBaseForm
    {
        public CalneRaForm()
        {
            this.InitializeComponent();
        }
    }
}
