/*
 * Declares two enums: Names, with explicit values 1 to 5, and Support, whose values count up from
 * 0 in declaration order.
 */
namespace Cymevio.FileMaster.Main;

/// <summary>
/// Numbering starts at 1, so default(Names), which is 0, matches no member.
/// </summary>
public enum Names {
	SQL = 1,
	Tables = 2,
	Views = 3,
	Maintenance = 4,
	Relations = 5
}

/// <summary>
/// Database is 0 and NoRelationDB is 21, so inserting a member shifts the values of all later ones.
/// </summary>
public enum Support {
	Database,
	Reports,
	UserManagement,
	Table,
	Procedure,
	View,
	Maintenance,
	Paging,
	DataEdit,
	SQLQuery,
	LINQ,
	QueryBuilder,
	PackGo,
	Relations,
	Search,
	ExportData,
	ImportData,
	XmlImport,
	Csv,
	CodeFactory,
	RelationalDB,
	NoRelationDB
}
