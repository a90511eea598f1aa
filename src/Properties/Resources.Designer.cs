namespace AlreNix.Properties
{
    /// <summary>
    /// The program's image resources (Resources.resx), as the Visual Studio resource generator
    /// writes them.
    /// </summary>
    internal class Resources
    {
        private static System.Resources.ResourceManager resourceMan;
        private static System.Globalization.CultureInfo resourceCulture;

        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new System.Resources.ResourceManager("AlreNix.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static System.Drawing.Bitmap Batsu
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Batsu", resourceCulture); }
        }

        internal static System.Drawing.Bitmap connection
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("connection", resourceCulture); }
        }

        internal static System.Drawing.Bitmap Warning_Run
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Warning_Run", resourceCulture); }
        }

        internal static System.Drawing.Bitmap trash
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("trash", resourceCulture); }
        }

        internal static System.Drawing.Bitmap t
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("t", resourceCulture); }
        }

        internal static System.Drawing.Bitmap t1
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("t1", resourceCulture); }
        }

        internal static System.Drawing.Bitmap t3
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("t3", resourceCulture); }
        }

        internal static System.Drawing.Bitmap MiO
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("MiO", resourceCulture); }
        }

        internal static System.Drawing.Bitmap X3
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("X3", resourceCulture); }
        }

        internal static System.Drawing.Bitmap Play
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Play", resourceCulture); }
        }

        internal static System.Drawing.Bitmap Play_On
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Play_On", resourceCulture); }
        }

        internal static System.Drawing.Bitmap Back
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Back", resourceCulture); }
        }

        internal static System.Drawing.Bitmap Run
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Run", resourceCulture); }
        }

        internal static System.Drawing.Bitmap Stop
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Stop", resourceCulture); }
        }
    }
}
