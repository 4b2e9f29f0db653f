namespace RenreTra;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;

public partial class JingleButtons2020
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

    #region Composant Concepteur

    /// <summary> 
    /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas 
    /// le contenu de cette méthode avec l'éditeur de code.
    /// </summary>
    private void InitializeComponent()
    {
        this.SuspendLayout();
        // 
        // JingleButtons2020
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Name = "JingleButtons2020";
        this.Size = new System.Drawing.Size(499, 389);
        this.Load += new System.EventHandler(this.JingleButtons2020_Load);
        this.ResumeLayout(false);
    }

    #endregion
}
