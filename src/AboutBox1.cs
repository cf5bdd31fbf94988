using System;
using System.Reflection;
using System.Windows.Forms;

namespace IAP_Download_USART
{
    /// <summary>
    /// 关于对话框：显示程序集中的产品名称、版本和说明。
    /// </summary>
    partial class AboutBox1 : Form
    {
        public AboutBox1()
        {
            InitializeComponent();
            Assembly assembly = Assembly.GetExecutingAssembly();
            AssemblyProductAttribute product = (AssemblyProductAttribute)Attribute.GetCustomAttribute(assembly, typeof(AssemblyProductAttribute));
            AssemblyDescriptionAttribute description = (AssemblyDescriptionAttribute)Attribute.GetCustomAttribute(assembly, typeof(AssemblyDescriptionAttribute));
            this.Text = "关于 " + product.Product;
            this.labelProductName.Text = product.Product;
            this.labelVersion.Text = "版本 " + assembly.GetName().Version.ToString();
            this.textBoxDescription.Text = description.Description;
        }
    }
}
