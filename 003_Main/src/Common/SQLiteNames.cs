// The files name System.Data.SQLite's types; under mono its native interop is not available on Linux,
// so mono's own provider (Mono.Data.Sqlite over libsqlite3) is used under those names.
global using SQLiteConnection = Mono.Data.Sqlite.SqliteConnection;
global using SQLiteCommand = Mono.Data.Sqlite.SqliteCommand;
global using SQLiteTransaction = Mono.Data.Sqlite.SqliteTransaction;
global using SQLiteDataAdapter = Mono.Data.Sqlite.SqliteDataAdapter;
global using SQLiteParameter = Mono.Data.Sqlite.SqliteParameter;

namespace System.Data.SQLite { }
namespace Common.Function { }
namespace Common.Logger { }
namespace Common.ConvertUtility { }
namespace Common.Command { }
// Namespaces the files import that hold nothing they use.
namespace Main.Setting.LayoutTemplate { }
namespace Main.Setting.Others { }
namespace Main.Setting.Program { }
namespace Common.EcrData.Device { }
