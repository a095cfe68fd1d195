/*
 * Runs a version check on demand and shows its outcome. The check button calls UpdateCheck, which
 * clears the labels, creates a fresh UpdateCheckManager, subscribes updateCheck_OnUpdate and
 * passes the configured update URI and curVersion to CheckForUpdate. The handler then sets the bar
 * to 100, writes the result texts, shows or hides the download button and unsubscribes itself. The
 * download button opens the configured download URI in a separate process.
 */
using System;
using System.Windows.Forms;
using DevComponents.DotNetBar;

using Cymevio.Common.Util;

namespace Cymevio.FileMaster.Main.Dialogs
{
	/// <summary>
	/// Compares the running version with the one reported by UpdateCheckManager and offers to open
	/// the download page.
	/// </summary>
	public class UpdateCheckForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Set only in the constructor and passed to CheckForUpdate on every check.
		/// </summary>
		private System.Version curVersion;
        /// <summary>
        /// Replaced with a new manager on each UpdateCheck call, and the handler reads it to
        /// unsubscribe.
        /// </summary>
        private UpdateCheckManager updateCheck; 
		private System.ComponentModel.IContainer components = null;
		private DevComponents.DotNetBar.ButtonX btnUpdateCheck;
		private DevComponents.DotNetBar.ButtonX btnClose;
		private DevComponents.DotNetBar.Controls.ProgressBarX progressBarX1;
		private DevComponents.DotNetBar.ButtonX btnGetNewVersion;
		private System.Windows.Forms.Label lbInfo;
		private System.Windows.Forms.Label labelError;
		private System.Windows.Forms.Label lbVersion;
		
		public UpdateCheckForm(System.Version curVersion)
		{
			InitializeComponent();
			this.curVersion = curVersion;
            this.progressBarX1.Step = 5; 
		}
		
		/// <summary>
		/// The progress values are fixed markers, not measured progress. Only the OnUpdate handler
		/// sets 100.
		/// </summary>
		public void UpdateCheck()
		{
            // Texts of an earlier check would otherwise stay beside this one's.
            lbInfo.Text = lbVersion.Text = labelError.Text = "";
            progressBarX1.Value = 5;  

            progressBarX1.Value = 10;  
            
            try 
            {

                progressBarX1.Value = 50;  

                updateCheck = new UpdateCheckManager();
                // Subscribed before CheckForUpdate, so a result raised during that call still
                // reaches the handler.
                updateCheck.OnUpdate += new UpdateCheckManager.UpdateEvent(updateCheck_OnUpdate);
                // The outcome is not returned here. It reaches the form only through OnUpdate, so
                // without the subscription above the labels would stay empty.
                updateCheck.CheckForUpdate(Cymevio.Settings.HomeSite.UpdateCheckUri, curVersion); 
            } 
            catch(Exception e) 
            {
                // Only exceptions thrown by CheckForUpdate itself land here, and the progress bar
                // then stays at 50.
                labelError.Text = "Error: Update Check Failed, " + e.Message; 
		    }
		}

        private void updateCheck_OnUpdate(System.Version currentVer, System.Version newVer, bool update)
        {                  
            progressBarX1.Value = 100;

            // Visibility is set in both branches. If one check shows the button and a later one
            // finds no newer version, the button is hidden again.
            if(update)
            {
                this.btnGetNewVersion.Visible = true; 
                lbInfo.Text = "There is a newer version available!";
                // lbVersion is written only when a newer version exists.
                lbVersion.Text = "Your Version: " + currentVer.ToString() + ", Latest Version: " + newVer.ToString();             
            }
            else
            {
                 this.btnGetNewVersion.Visible = false; 
                 lbInfo.Text = "You are running the latest available version!";                    
             }
            
             // A new delegate with the same target and method compares equal, so this removes the
             // subscription added in UpdateCheck.
             if(updateCheck != null)
                updateCheck.OnUpdate -= new UpdateCheckManager.UpdateEvent(updateCheck_OnUpdate);  
        }

		private void btnUpdateCheck_Click(object sender, System.EventArgs e)
		{
			UpdateCheck();
		}

		private void btnGetNewVersion_Click(object sender, System.EventArgs e)
		{
		    try
            {
                // Failures to launch are shown in a message box instead of escaping the click
                // handler.
                System.Diagnostics.Process.Start(Cymevio.Settings.HomeSite.DownloadUri); 
            }
            catch(Exception ex)
            {
                // Passing this makes the form the owner of the message box, so the box stays in
                // front of it.
                MessageBox.Show(this, ex.Message); 
            }
		}

		private void btnClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// InitializeComponent never assigns components, so it is null here. The child
				// controls are disposed by base.Dispose through the Controls collection.
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.btnUpdateCheck = new DevComponents.DotNetBar.ButtonX();
            this.btnClose = new DevComponents.DotNetBar.ButtonX();
            this.progressBarX1 = new DevComponents.DotNetBar.Controls.ProgressBarX();
            this.btnGetNewVersion = new DevComponents.DotNetBar.ButtonX();
            this.lbInfo = new System.Windows.Forms.Label();
            this.labelError = new System.Windows.Forms.Label();
            this.lbVersion = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btnUpdateCheck
            // 
            this.btnUpdateCheck.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnUpdateCheck.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnUpdateCheck.Location = new System.Drawing.Point(12, 51);
            this.btnUpdateCheck.Name = "btnUpdateCheck";
            this.btnUpdateCheck.Size = new System.Drawing.Size(116, 23);
            this.btnUpdateCheck.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.btnUpdateCheck.TabIndex = 0;
            this.btnUpdateCheck.Text = "Check For Update";
            this.btnUpdateCheck.Click += new System.EventHandler(this.btnUpdateCheck_Click);
            // 
            // btnClose
            // 
            this.btnClose.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnClose.Location = new System.Drawing.Point(291, 158);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.btnClose.TabIndex = 1;
            this.btnClose.Text = "Close";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // progressBarX1
            // 
            this.progressBarX1.BackgroundStyle.Class = "";
            this.progressBarX1.Location = new System.Drawing.Point(12, 26);
            this.progressBarX1.Name = "progressBarX1";
            this.progressBarX1.Size = new System.Drawing.Size(349, 23);
            this.progressBarX1.TabIndex = 2;
            this.progressBarX1.Text = "Progress:";
            // 
            // btnGetNewVersion
            // 
            this.btnGetNewVersion.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnGetNewVersion.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnGetNewVersion.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnGetNewVersion.Location = new System.Drawing.Point(136, 158);
            this.btnGetNewVersion.Name = "btnGetNewVersion";
            this.btnGetNewVersion.Size = new System.Drawing.Size(149, 23);
            this.btnGetNewVersion.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.btnGetNewVersion.TabIndex = 3;
            this.btnGetNewVersion.Text = "Update To Latest Version";
            this.btnGetNewVersion.Visible = false;
            this.btnGetNewVersion.Click += new System.EventHandler(this.btnGetNewVersion_Click);
            // 
            // lbInfo
            // 
            this.lbInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbInfo.Location = new System.Drawing.Point(18, 6);
            this.lbInfo.Name = "lbInfo";
            this.lbInfo.Size = new System.Drawing.Size(343, 17);
            this.lbInfo.TabIndex = 4;
            // 
            // labelError
            // 
            this.labelError.ForeColor = System.Drawing.Color.Red;
            this.labelError.Location = new System.Drawing.Point(12, 116);
            this.labelError.Name = "labelError";
            this.labelError.Size = new System.Drawing.Size(349, 39);
            this.labelError.TabIndex = 5;
            // 
            // lbVersion
            // 
            this.lbVersion.Location = new System.Drawing.Point(12, 77);
            this.lbVersion.Name = "lbVersion";
            this.lbVersion.Size = new System.Drawing.Size(349, 39);
            this.lbVersion.TabIndex = 6;
            // 
            // UpdateCheckForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(374, 191);
            this.Controls.Add(this.lbVersion);
            this.Controls.Add(this.labelError);
            this.Controls.Add(this.lbInfo);
            this.Controls.Add(this.btnGetNewVersion);
            this.Controls.Add(this.progressBarX1);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnUpdateCheck);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(381, 217);
            this.Name = "UpdateCheckForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Update Check";
            this.ResumeLayout(false);

        }
		#endregion

	}
}
