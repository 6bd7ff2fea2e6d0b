/* Stand-in for the native SQLite.Interop library, which System.Data.SQLite ships for no
   Linux/Arm machine: the *_interop entry points that it calls, over Debian's libsqlite3. */
#include <sqlite3.h>
#include <string.h>
#include <strings.h>

/* charindex(needle, haystack): 1-based character position ignoring case, 0 if absent. */
static void charindex(sqlite3_context *c, int n, sqlite3_value **v)
{
    const char *needle = (const char *)sqlite3_value_text(v[0]);
    const char *hay = (const char *)sqlite3_value_text(v[1]);
    if (!needle || !hay) { sqlite3_result_null(c); return; }
    int pos = 0, len = strlen(needle);
    for (const char *p = hay; *p; p++) {
        if ((*p & 0xC0) != 0x80) pos++;
        if (!strncasecmp(p, needle, len)) { sqlite3_result_int(c, pos); return; }
    }
    sqlite3_result_int(c, 0);
}

static void last_rows_affected(sqlite3_context *c, int n, sqlite3_value **v)
{
    sqlite3_result_int(c, sqlite3_changes(sqlite3_context_db_handle(c)));
}

int sqlite3_open_interop(const char *file, const char *vfs, int flags, int extFuncs, sqlite3 **db)
{
    int rc = sqlite3_open_v2(file, db, flags, vfs);
    if (rc == SQLITE_OK) {
        sqlite3_create_function(*db, "charindex", 2, SQLITE_UTF8, 0, charindex, 0, 0);
        sqlite3_create_function(*db, "last_rows_affected", 0, SQLITE_UTF8, 0, last_rows_affected, 0, 0);
    }
    return rc;
}

int sqlite3_prepare_interop(sqlite3 *db, const char *sql, int bytes, sqlite3_stmt **stmt, const char **tail, int *remain)
{
    int rc = sqlite3_prepare_v2(db, sql, bytes, stmt, tail);
    *remain = bytes - (int)(*tail - sql);
    return rc;
}

const char *sqlite3_errmsg_interop(sqlite3 *db, int *len)
{
    const char *p = sqlite3_errmsg(db);
    *len = strlen(p);
    return p;
}

#define WITH_LENGTH(f) const char *f##_interop(sqlite3_stmt *s, int i, int *len) \
    { const char *p = (const char *)f(s, i); *len = p ? strlen(p) : 0; return p; }
WITH_LENGTH(sqlite3_column_name)
WITH_LENGTH(sqlite3_column_decltype)
WITH_LENGTH(sqlite3_column_text)
WITH_LENGTH(sqlite3_bind_parameter_name)
