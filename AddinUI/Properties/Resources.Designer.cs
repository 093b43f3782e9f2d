namespace AddinUI.Properties
{
    /// <summary>
    /// 加载项的图片资源（Resources.resx）
    /// </summary>
    internal class Resources
    {
        private static System.Resources.ResourceManager resourceMan;

        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new System.Resources.ResourceManager("AddinUI.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static System.Drawing.Bitmap logonbg2
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("logonbg2"); }
        }

        internal static System.Drawing.Bitmap u131
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("u131"); }
        }

        internal static System.Drawing.Bitmap u131_mouseOver
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("u131_mouseOver"); }
        }
    }
}
