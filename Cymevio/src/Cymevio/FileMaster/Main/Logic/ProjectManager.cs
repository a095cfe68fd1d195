/*
 * Keeps one project, held in a static field, and loads and saves it as a zip archive. The zip
 * holds an encrypted "Project.dat" entry and a readme entry. ReadProject first extracts and
 * decrypts that entry, and falls back to another deserializer if that fails. SaveProject writes
 * the same entry name with the same key, so the two methods must stay in step. Handlers on the
 * project's Connections collection are detached before each project swap and attached again
 * afterwards, so only the current project feeds the project tree.
 */
using System;
using System.IO;
using System.Xml.Schema;
using System.Windows.Forms;
using Cymevio.Common.Framework;
using Cymevio.Common.Serialization;
using Cymevio.Common.Reflection;
using Cymevio.Framework.Compress;
using Cymevio.Database.Main.Data.Project;
using Cymevio.Framework.Data;

namespace Cymevio.FileMaster.Main.Logic
{
    using File = System.IO.File;

    /// <summary>
    /// ProjectManager object handles currentProject and its files operations
    /// </summary>
    [Serializable]
    public class ProjectManager:IDisposable
    {
        /// <summary>
        /// Used by both SaveProject and ReadProject. Files encrypted with any other key fail the
        /// first load path and reach the fallback.
        /// </summary>
        string projectFileKey = "PROJECT_FILE_KEY_PLACEHOLDER";
        private MainFrame mainFrame;
        private RijndaelHelper encHelper = RijndaelHelper.Create();
        private Cymevio.Framework.Services.IMessageService ims;
        bool disposed;
        
        #region ctor

        /// <summary>
        /// Starts with an empty project but attaches no collection handlers. Handlers are attached
        /// only when CreateNewProject or ReadProject runs.
        /// </summary>
        public ProjectManager(MainFrame mainFrame)
        {  
            currentProject = new ProjectData();            

            this.mainFrame = mainFrame;
        }

        #endregion

        #region IDispose implementation
        /// <summary>
        /// The flag means a second Dispose call does not detach the handlers again.
        /// </summary>
        public void Dispose()
        {
            if(!disposed)
                RemoveEvents();
            disposed = true;
        }
        #endregion
        
        #region Variable Declarations
        /// <summary>
        /// Static, so every ProjectManager instance and any code using CurrentProject share this
        /// one project.
        /// </summary>
        static ProjectData currentProject;

		public static ProjectData CurrentProject
		{
            get { return ProjectManager.currentProject; }
            set { ProjectManager.currentProject = value; }
		}
        #endregion

        /// <summary>
        /// Subscribes on whatever CurrentProject is at call time. Callers must call RemoveEvents
        /// before replacing the project and AddEvents after it.
        /// </summary>
        private void AddEvents()
        {
            CurrentProject.Connections.ItemAdded += new Cymevio.Common.Collection.BaseCollection<ConnectionData>.ChangedEventHandler<ConnectionData>(Connections2_ItemAdded);
            CurrentProject.Connections.ItemRemoved += new Cymevio.Common.Collection.BaseCollection<ConnectionData>.ChangedEventHandler<ConnectionData>(Connections2_ItemRemoved);
        }

        void Connections2_ItemRemoved(object sender, Cymevio.Common.Collection.ItemAddedEventArgs<ConnectionData> e)
        {
           
        }

        /// <summary>
        /// A connection added to the project's list (as the project dialog does when it edits a
        /// project) is shown in the project tree and recorded there.
        /// </summary>
        void Connections2_ItemAdded(object sender, Cymevio.Common.Collection.ItemAddedEventArgs<ConnectionData> e)
        {
            mainFrame.projectControl.AddConnection(e.Item);
        }

        private void RemoveEvents()
        {
            CurrentProject.Connections.ItemRemoved -= new Cymevio.Common.Collection.BaseCollection<ConnectionData>.ChangedEventHandler<ConnectionData>(Connections2_ItemRemoved);
            CurrentProject.Connections.ItemAdded -= new Cymevio.Common.Collection.BaseCollection<ConnectionData>.ChangedEventHandler<ConnectionData>(Connections2_ItemAdded);
        }
        
        #region Project Data Operations
        public void CreateNewProject()
        {
            if (currentProject != null && currentProject.IsChanged)
            {
                DialogResult res = CheckProjectStatus();
                // Only Cancel aborts. Yes saves the project first; Yes, No and None all continue to
                // a new project.
                if (res == DialogResult.Cancel)
                    return;
                if (res == DialogResult.Yes)
                    mainFrame.SaveProject();
            }

            // Detaches from the old project's collection first; otherwise changes to the discarded
            // project would still reach the tree.
            RemoveEvents();
            CurrentProject = new ProjectData();
            mainFrame.serverControl.CreateNewProject();
            mainFrame.projectControl.PopulateProject(CurrentProject);
            AddEvents();
        }
        
        public void ReadProject(string fileName)
        {
            if (ims == null)
                ims = AppState.GetService<Cymevio.Framework.Services.IMessageService>();

            // The flag stays raised while the project is loaded and the tree is refilled. It is
            // lowered at the end even when the file is missing.
            mainFrame.projectControl.projectOpenShield = true;
            RemoveEvents();
            // If the file is missing, the current project is kept and handlers are attached to it
            // again.
            if (File.Exists(fileName))
            {
                ProjectData project = null;
                string tempFile = Path.GetTempFileName();
                ICompress compress = null;
                try
                {
                    compress = new SharpZip();
                    // Any exception in this block, including a failed extraction, a failed
                    // decryption or a failure while noting the recent file, sends control to the
                    // fallback.
                    compress.ExractFile(fileName, "Project.dat", tempFile, "");
                    project = encHelper.DeserializeAndDecryptFile<ProjectData>(tempFile, projectFileKey);
                    project.ProjectFullPath = fileName;
                    AppState.appConfig.NoteRecentFiles(fileName);
                }
                catch (Exception)
                {
                    try
                    {
                        // Second attempt, used when the file is not an archive this class can read
                        // or the key does not match.
                        project = (ProjectData)SerializationUtility.DeserializeFromString(typeof(ProjectData), fileName);
                        project.ProjectFullPath = fileName;
                        AppState.appConfig.NoteRecentFiles(fileName);
                    }
                    catch (Exception)
                    {
                        ims.ShowErrorDialog("Не определен формат файла!!!");
                        // When both loads fail, the user sees an error and gets an empty project
                        // with no ProjectFullPath. A later SaveProject call then returns without
                        // writing.
                        project = new ProjectData();
                    }
                }
                finally
                {
                    compress = null;
                    // The temp file is removed on every path, whether the load succeeded or
                    // failed.
                    File.Delete(tempFile);
                }
                currentProject = project;
                mainFrame.serverControl.CreateNewProject();
                mainFrame.projectControl.PopulateProject(project);
            }
            else
                ims.ShowWarningDialog("Не существующий файл");

            AddEvents();
            mainFrame.projectControl.projectOpenShield = false;
        }

        public void SaveProject()
        {
            if (ims == null)
                ims = AppState.GetService<Cymevio.Framework.Services.IMessageService>();

            // No path means nothing is written and no message is shown, as with a new project that
            // has never been saved.
            if (CurrentProject.ProjectFullPath.Length == 0)
                return;
            string tempFile = Path.GetTempFileName();
            string tempFile2 = Path.GetTempFileName();
            try
            {
                // Both temp files are built before the archive is created, so a serialization
                // failure leaves any existing archive untouched.
                encHelper.SerializeAndEncryptFile(currentProject, tempFile, projectFileKey);
                using (TextWriter tw = new StreamWriter(tempFile2, false, System.Text.Encoding.UTF8))
                {
                    tw.WriteLine("Фаил явлеется не читаемым! Для правильной работы программы используйте FileMaster.");
                }

                ICompress c = new SharpZip();
                // Creates the archive at the project path. The finally block closes the archive
                // even if adding an entry throws.
                c.CreateZipFile(CurrentProject.ProjectFullPath, "");
                try
                {
                    c.AddFileToZip(tempFile, "Project.dat");
                    c.AddFileToZip(tempFile2, "readme.txt");
                }
                finally
                {
                    c.CloseZipFile();
                }
                c = null;
            }
            catch (Exception ex)
            {
                ims.ShowErrorDialog(ex);
            }
            finally
            {
                File.Delete(tempFile);
                File.Delete(tempFile2);
            }
                        
        }

        /// <summary>
        /// An empty name keeps the current path. For example, SaveProject("") behaves exactly like
        /// SaveProject().
        /// </summary>
        public void SaveProject(string newFileName)
        {
            if (newFileName.Length != 0)
                CurrentProject.ProjectFullPath = newFileName;
            SaveProject();
        }
        
        /// <summary>
        /// Returns None without asking when the project is unchanged. Otherwise it returns the
        /// user's Yes, No or Cancel answer.
        /// </summary>
        public DialogResult CheckProjectStatus()
        {
            DialogResult result = DialogResult.None;
            if (currentProject.IsChanged)
                result = DevComponents.DotNetBar.MessageBoxEx.Show("Save changes to opened project file?", "Save", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

            return result;
        }      
        #endregion      
    }
}
