/*
 * Holds the user's persisted application settings as a serializable object: paths, update-check
 * time, look-and-feel choices, window and panel sizes, and SQL options. Most members are plain
 * fields or pass-through properties. AppColor is excluded from XML serialization and is saved as
 * the ColorAsString text instead, which ToColor turns back into a Color. ListView keeps no state
 * here and reads and writes AppState instead. ManagerSideWidth caps the value it stores.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Xml.Serialization;
using Cymevio.Common.Framework.Data;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Rendering;

namespace Cymevio.FileMaster.Main.Data.Settings
{
    [Serializable()]
    public class GeneralSettings
    {         
        private string lastUsedPath;
        public string LastUsedPath
        {
            get { return lastUsedPath; }
            set { lastUsedPath = value; }
        }

        public int LastSelectedDatabaseEngine;

        private DateTime lastUpdateCheck;
        public DateTime LastUpdateCheck
        {
            get { return lastUpdateCheck; }
            set { lastUpdateCheck = value; }    
        }

        #region Look&Feel

        private string appStyle;
        public string AppColorSchema
        {
            get { return appStyle; }
            set { appStyle = value; }    
        }

        private string standartAppStyle;
        public string StandartAppStyle
        {
            get { return standartAppStyle; }
            set { standartAppStyle = value; }
        }

        private Color appColor;
        [XmlIgnore]
        public Color AppColor
        {
            get
            {
                // The getter replaces a stored BurlyWood with Silver by going through the setter,
                // so the field itself is rewritten the first time it is read.
                if (appColor == Color.BurlyWood)
                    AppColor = ToColor("Silver");
                return appColor;
            }
            set { appColor = value; }
        }

        /// <summary>
        /// The XML serializer saves this text in place of AppColor. Color.Name returns a known name
        /// such as "Silver", or the hex digits of an ARGB color such as "ff0080c0". ToColor turns
        /// either form back into a Color.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string ColorAsString
        {
            get
            {
                return AppColor.Name;
            }
            set
            {
                AppColor = ToColor(value);
            }
        }

        private string appLook;
        public string AppLook
        {
            get { return appLook; }
            set { appLook = value; }
        }

        private string language;
        public string Language
        {
            get { return language; }
            set { language = value; }
        }
        #endregion

        #region Control-States

        public Sorting ControlSorting;        

        public bool OpenLastProject;
        public bool OpenLastConnection;
                
        private int appWidth;
        public int AppWidth
        {
            get { return appWidth; }
            set { appWidth = value; }
        }

        private int appHeight;
        public int AppHeight
        {
            get { return appHeight; }
            set { appHeight = value; }
        }

        public int ExplorerWidth;
        public int ExplorerHeight;        

        public string ListView
        {
            get
            {                
                // There is no backing field. The value lives in AppState, so saving reads the
                // current view from there and loading applies a view to it.
                return AppState.listView.ToString();
            }
            set
            {
                AppState.SetView(value.ToString());
            }
        }

        /// <summary>
        /// Backed by pagingCount, which is declared further down. No range is enforced.
        /// </summary>
        public int SqlPagingCount
        {
            get 
            {
                return pagingCount;
            }
            set
            {
                pagingCount = value;
            }
        }

        public string SqlTemplateFolder;
        private int pagingCount;

        #endregion

        #region Panels
        public int SuperDataViewDockWidth;

        private int managerSideWidth;
        public int ManagerSideWidth
        {
            get { return managerSideWidth; }
            set
            {
                managerSideWidth = value;
                // Only an upper bound is applied: 450 is stored as 300, while zero or negative
                // values pass through unchanged.
                if (value > 300)
                    managerSideWidth = 300;               
            }
        }
        #endregion

        
        /// <summary>
        /// Transfers the string into a color
        /// </summary>
        /// <param name="thisValue">The value to be translated</param>
        /// <returns>The resultant color</returns>
        public Color ToColor(string thisValue)
        {
            // Named colors resolve first. An unrecognized name yields a color whose IsKnownColor
            // is false, which sends the text on to hex parsing.
            Color c = Color.FromName(thisValue);
            if (!c.IsKnownColor)
            {
                try
                {
                    // The text is read as AARRGGBB: "FF0080C0" gives alpha 255, red 0, green 128
                    // and blue 192. The masks keep each byte correct even when the parsed int
                    // comes out negative.
                    int val = Convert.ToInt32(thisValue, 16);
                    c = Color.FromArgb(
                        (val >> 0x18) & 0xff,
                        (val >> 0x10) & 0xff,
                        (val >> 8) & 0xff,
                        (val & 0xff));
                }
                catch
                {
                }
            }
            // If hex parsing throws, the exception is swallowed and the unknown named color from
            // FromName is returned.
            return c;
        }
    }
}
