/*
 * Stand-in for the Microsoft Access and Excel ODBC drivers (not available on Linux).
 *
 * The driver manager loads this library for the two driver names that odbcinst.ini registers.
 * It defines SQLDriverConnect only: it rewrites DBQ= to Database=, asks for this library to be
 * loaded as an SQLite extension too, and hands the connection to Debian's SQLite ODBC driver,
 * which it is linked against, so every other ODBC function is that driver's own.
 * As an SQLite extension it adds Access's Str(): a number as text, with a leading space when
 * it is not negative.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <sql.h>
#include <sqlext.h>
#include <sqlite3ext.h>
#include <stdio.h>
#include <string.h>

SQLITE_EXTENSION_INIT1

typedef SQLRETURN (*driver_connect_t)(SQLHDBC, SQLHWND, SQLCHAR *, SQLSMALLINT, SQLCHAR *, SQLSMALLINT,
                                      SQLSMALLINT *, SQLUSMALLINT);

static void str_function(sqlite3_context *context, int argc, sqlite3_value **argv)
{
    char text[64];
    (void)argc;
    if (sqlite3_value_type(argv[0]) == SQLITE_NULL)
    {
        sqlite3_result_null(context);
        return;
    }
    double value = sqlite3_value_double(argv[0]);
    snprintf(text, sizeof(text), "%s%.15g", value < 0 ? "" : " ", value);
    sqlite3_result_text(context, text, -1, SQLITE_TRANSIENT);
}

SQLRETURN SQL_API SQLDriverConnect(SQLHDBC dbc, SQLHWND window, SQLCHAR *in, SQLSMALLINT in_length,
                                   SQLCHAR *out, SQLSMALLINT out_max, SQLSMALLINT *out_length,
                                   SQLUSMALLINT completion)
{
    char text[2048];
    char connect[2400];
    Dl_info self;
    size_t n = in_length == SQL_NTS ? strlen((char *)in) : (size_t)in_length;
    snprintf(text, sizeof(text), "%.*s", (int)n, (char *)in);
    char *dbq = strcasestr(text, "DBQ=");
    if (dbq != NULL)
    {
        *dbq = 0;
        snprintf(connect, sizeof(connect), "%sDatabase=%s", text, dbq + 4);
    }
    else
    {
        snprintf(connect, sizeof(connect), "%s", text);
    }
    /* A static function's address names this library, not the driver manager's SQLDriverConnect. */
    if (dladdr((void *)str_function, &self) != 0 && self.dli_fname != NULL)
    {
        n = strlen(connect);
        snprintf(connect + n, sizeof(connect) - n, ";LoadExt=%s", self.dli_fname);
    }
    driver_connect_t next = (driver_connect_t)dlsym(RTLD_NEXT, "SQLDriverConnect");
    return next(dbc, window, (SQLCHAR *)connect, SQL_NTS, out, out_max, out_length, completion);
}

int sqlite3_extension_init(sqlite3 *db, char **error, const sqlite3_api_routines *api)
{
    (void)error;
    SQLITE_EXTENSION_INIT2(api);
    return sqlite3_create_function(db, "Str", 1, SQLITE_UTF8 | SQLITE_DETERMINISTIC, NULL, str_function, NULL, NULL);
}
