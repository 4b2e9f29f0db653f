namespace RenreTra;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;

public partial class OneJingleButton2020
{
    /// <summary> 
    /// Variable nécessaire au concepteur.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary> 
    /// Nettoyage des ressources utilisées.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region Code généré par le Concepteur de composants

    /// <summary> 
    /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas 
    /// le contenu de cette méthode avec l'éditeur de code.
    /// </summary>
    private void InitializeComponent()
    {
        this.SuspendLayout();
        // 
        // OneJingleButton2020
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Name = "OneJingleButton2020";
        this.Load += new System.EventHandler(this.OneJingleButton2020_Load);
        this.Paint += new System.Windows.Forms.PaintEventHandler(this.OneJingleButton2020_Paint);
        this.ResumeLayout(false);
    }

    #endregion
}
