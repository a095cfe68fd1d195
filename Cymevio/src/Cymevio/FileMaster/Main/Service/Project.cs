/*
 * Declares the project service contract for connecting, filling object lists, and opening or
 * saving projects and files, plus a contract that returns a database provider.
 */
namespace Cymevio.FileMaster.Main.Service;

public interface IProjectService {
	void PopulateTables(bool refresh);
	void PopulateCollections(bool refresh);
	void PopulateViews();
	void PopulateProcedures();

	void ChangeDatabase(string dbName);
	void Disconnect();
	void RefreshList();
	void OpenSQLFile(string fileName);

	/// <summary>
	/// Two overloads: one takes no connection data and one takes a ConnectionData; both return a
	/// bool.
	/// </summary>
	bool Connect();
	bool Connect(Cymevio.Framework.Data.ConnectionData cd);

	bool NewProject();
	void OpenProject();
	void OpenProject(string filePath);
	void EditProject();
	void SaveProject();
	void SaveAsProject();
	void ShowProperties(object obj);

	void OpenFile();
}

/// <summary>
/// It has no access modifier, so it is internal to its assembly.
/// </summary>
interface IDialectProvider {
	Cymevio.Database.Provider.DatabaseProvider Dialect();
}
