namespace RSClient.Properties
{
    using System.Resources;

    /// <summary>
    /// The strings of Resources.resx.
    /// </summary>
    public static class Resources
    {
        private static readonly ResourceManager ResourceManager = new ResourceManager("RSClient.Properties.Resources", typeof(Resources).Assembly);

        /// <summary>{0} is the world, {1} and {2} the browser's width and height.</summary>
        public static string TitleFormat
        {
            get { return ResourceManager.GetString("TitleFormat"); }
        }

        public static string ScreenshotFolderDoesNotExist
        {
            get { return ResourceManager.GetString("ScreenshotFolderDoesNotExist"); }
        }

        /// <summary>{0} is the saved file's name.</summary>
        public static string ScreenshotLabelFormat
        {
            get { return ResourceManager.GetString("ScreenshotLabelFormat"); }
        }
    }
}
