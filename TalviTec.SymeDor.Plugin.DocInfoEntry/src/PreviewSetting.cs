namespace TalviTec.SymeDor.Plugin.DocInfoEntry
{
    /// <summary>
    /// Viewer setting information.
    /// </summary>
    public class PreviewSetting
    {
        /// <summary>
        /// Whether to display the tool bar.
        /// </summary>
        public bool DisplayedToolBar
        {
            get;
            set;
        }

        /// <summary>
        /// Whether to display binder bar.
        /// </summary>
        public bool DisplayedBinderBar
        {
            get;
            set;
        }

        /// <summary>
        /// Whether to display the status bar.
        /// </summary>
        public bool DisplayedStatusBar
        {
            get;
            set;
        }

        /// <summary>
        /// Settings for displaying XDW file.
        /// </summary>
        /// <value>Settings for displaying XDW file.</value>
        /// <seealso cref="DisplayImageSetting"/>
        public DisplayImageSetting Xdw
        {
            get;
            set;
        }

        /// <summary>
        /// Settings for displaying PDF file.
        /// </summary>
        /// <value>Settings for displaying PDF file.</value>
        /// <seealso cref="DisplayImageSetting"/>
        public DisplayImageSetting Pdf
        {
            get;
            set;
        }

        /// <summary>
        /// Whether it is thick?
        /// </summary>
        public bool IsThick
        {
            get;
            set;
        }

        /// <summary>
        /// Whether it is character smoothed?
        /// </summary>
        public bool IsCharSmooth
        {
            get;
            set;
        }

        /// <summary>
        /// Initializes an instance of PreviewSetting class.
        /// </summary>
        /// <seealso cref="DisplayImageSetting"/>
        public PreviewSetting()
        {
            // All three bars are shown by default, and character smoothing is on while thick
            // display is off.
            this.DisplayedToolBar = true;
            this.DisplayedBinderBar = true;
            this.DisplayedStatusBar = true;
            // Each format gets its own settings instance, so changing the XDW settings never
            // changes the PDF settings.
            this.Xdw = new DisplayImageSetting();
            this.Pdf = new DisplayImageSetting();
            this.IsThick = false;
            this.IsCharSmooth = true;
        }
    }
}
