/*
 * Declares two service contracts in two namespaces: one changes a workbench title, and the other
 * holds the current project and its file path, removes a connection and saves the project.
 */
namespace Cymevio.FileMaster.Main.Logic {

public interface IWorkbenchService {
	void ChangeTitle(string title);
}

}

namespace Cymevio.FileMaster.Main {

public interface IConnectionService {
	string ProjectFilePath { get; set; }
	Cymevio.Database.Main.Data.Project.ProjectData ProjectCurrent { get; set; }
	void RemoveConnection(Cymevio.Framework.Data.ConnectionData data);
	void SaveProject();
}

}
