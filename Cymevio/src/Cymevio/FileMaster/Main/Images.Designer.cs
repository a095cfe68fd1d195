namespace Cymevio.FileMaster.Main {
    /// <summary>
    ///   A strongly-typed resource class for the program's images.
    /// </summary>
    internal class Images {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Cymevio.FileMaster.Main.Images", typeof(Images).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Drawing.Bitmap DataView_16 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("DataView_16", resourceCulture);
            }
        }

        internal static global::System.Drawing.Bitmap DeleteFolderHS {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("DeleteFolderHS", resourceCulture);
            }
        }

        internal static global::System.Drawing.Bitmap FileMasterSmall {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("FileMasterSmall", resourceCulture);
            }
        }

        internal static global::System.Drawing.Bitmap NewFolderHS {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("NewFolderHS", resourceCulture);
            }
        }

        internal static global::System.Drawing.Bitmap PropertiesHS {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("PropertiesHS", resourceCulture);
            }
        }

        internal static global::System.Drawing.Bitmap RelationshipsHS {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("RelationshipsHS", resourceCulture);
            }
        }

        internal static global::System.Drawing.Bitmap RenameFolderHS {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("RenameFolderHS", resourceCulture);
            }
        }

        internal static global::System.Drawing.Bitmap application_view_detail {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("application_view_detail", resourceCulture);
            }
        }

        internal static global::System.Drawing.Bitmap application_view_tile {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("application_view_tile", resourceCulture);
            }
        }

        internal static global::System.Drawing.Bitmap connect16 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("connect16", resourceCulture);
            }
        }

        internal static global::System.Drawing.Bitmap disconnect16 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("disconnect16", resourceCulture);
            }
        }

        internal static global::System.Drawing.Bitmap edit16 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("edit16", resourceCulture);
            }
        }

        internal static global::System.Drawing.Bitmap export_data24_h {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("export_data24_h", resourceCulture);
            }
        }

        internal static global::System.Drawing.Bitmap new_document16 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("new_document16", resourceCulture);
            }
        }

        internal static global::System.Drawing.Bitmap open_document16 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("open_document16", resourceCulture);
            }
        }

        internal static global::System.Drawing.Bitmap refresh_16x16 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("refresh_16x16", resourceCulture);
            }
        }

        internal static global::System.Drawing.Bitmap save {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("save", resourceCulture);
            }
        }

        internal static global::System.Drawing.Bitmap save_as {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("save_as", resourceCulture);
            }
        }

        internal static global::System.Drawing.Bitmap select16_h {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("select16_h", resourceCulture);
            }
        }

        internal static global::System.Drawing.Bitmap sql_script_new16 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("sql_script_new16", resourceCulture);
            }
        }
    }
}
