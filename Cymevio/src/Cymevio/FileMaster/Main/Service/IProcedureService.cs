/*
 * Declares a contract to create procedures and to edit or select them by name.
 */
namespace Cymevio.FileMaster.Main.Service;

public interface IProcedureService {
	void NewProcedure();
	void EditProcedure(string procedureName);
	void SelectProcedure(string procedureName, string arguments);
}
