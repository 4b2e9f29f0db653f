using System;
using System.Reflection;

/// <summary>
///	AssemblyInfo - Provide access to the assembly identification
///	via attributes.
/// </summary>
public class AssemblyInfo
{
    private System.Type myType;

    public AssemblyInfo()
    {
        // Track down the Type identifying the assembly (there is a 
        // better way of doing this for VB and C#, but this works in 
        // all languages! Which means it will also work with an 
        // extern assembly!).
        this.myType = typeof(BelveTro.ControlPanel.ControlPanelMainForm);
    }

    public string AsmName
    {
        get
        {
            return myType.Assembly.GetName().Name.ToString();
        }
    }

    public string AsmFQName
    {
        get
        {
            return myType.Assembly.GetName().FullName.ToString();
        }
    }

    public string CodeBase
    {
        get
        {
            return myType.Assembly.CodeBase;
        }
    }

    public string Title
    {
        get
        {
            Type attType = typeof(AssemblyTitleAttribute);
            AssemblyTitleAttribute att = (AssemblyTitleAttribute)
                myType.Assembly.GetCustomAttributes(attType, false)[0];

            return att.Title;
        }
    }

    public string Description
    {
        get
        {
            Type attType = typeof(AssemblyDescriptionAttribute);
            AssemblyDescriptionAttribute att = (AssemblyDescriptionAttribute)
                myType.Assembly.GetCustomAttributes(attType, false)[0];

            return att.Description;
        }
    }

    public string Company
    {
        get
        {
            Type attType = typeof(AssemblyCompanyAttribute);
            AssemblyCompanyAttribute att = (AssemblyCompanyAttribute)
                myType.Assembly.GetCustomAttributes(attType, false)[0];

            return att.Company;
        }
    }

    public string Product
    {
        get
        {
            Type attType = typeof(AssemblyProductAttribute);
            AssemblyProductAttribute att = (AssemblyProductAttribute)
                myType.Assembly.GetCustomAttributes(attType, false)[0];

            return att.Product;
        }
    }

    public string Copyright
    {
        get
        {
            Type attType = typeof(AssemblyCopyrightAttribute);
            AssemblyCopyrightAttribute att = (AssemblyCopyrightAttribute)
                myType.Assembly.GetCustomAttributes(attType, false)[0];

            return att.Copyright;
        }
    }

    public string Version
    {
        get
        {
            return myType.Assembly.GetName().Version.ToString();
        }
    }


}
