/*
 * Stand-in for orc_user.dll, the native library of the plant system, which can't be had here.
 * It is not that system: it keeps everything in memory in the calling process. Entries are kept
 * per prefix, numbered 1..ORC_ENTRIES; every server name named by a rem_* call has a store of its
 * own, with no network behind it. Loggers write to <logger_name>.log and reports to <prefix>.rpt
 * in the current folder. Record layouts are those that orc_user.cs marshals (Pack=4, inline ANSI
 * text). Built with gcc as liborc_user.so, where Mono finds DllImport("orc_user.dll").
 */
#include <errno.h>
#include <pthread.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>

#define ORC_PREFIX_SIZE 2
#define ORC_TAG_SIZE 15
#define ORC_DESC_SIZE 32
#define ORC_DIG_DESC_SIZE 32
#define ORC_MSG_SIZE 32
#define ORC_UNITS_SIZE 8

#define ORC_ENTRIES 256
#define ORC_WAIT_SECONDS 2

#define ORC_OK 0
#define ORC_BAD_ARGS 1
#define ORC_REFUSED 2
#define ORC_TIMEOUT 3
#define ORC_IO_ERROR 4

#pragma pack(push, 4)
typedef struct {
    int enabled, ev_on, al_hi_on, hs_hi_on, common_hi, al_lo_on, hs_lo_on, common_lo;
    int sig_on, ref_on, scale_on;
    char units[ORC_UNITS_SIZE + 4];
    float scale, offset, ev_high, ev_low, al_high, hs_high, al_low, hs_low, sig_change;
    int al_hi_priority, al_lo_priority;
    char al_hi_message[ORC_MSG_SIZE + 4];
    char al_lo_message[ORC_MSG_SIZE + 4];
} CS_AN_CONFIG;

typedef struct {
    int an_dig, error_status, status, ev_tog, event_status, al_tog, alarm, unack;
} CS_D_STATUS;

typedef struct {
    int enabled, ev_on, al_on, common, al_stat, ev_stat;
    char on_desc[ORC_DIG_DESC_SIZE + 4];
    char off_desc[ORC_DIG_DESC_SIZE + 4];
    int al_priority;
    char al_message[ORC_DIG_DESC_SIZE + 4];
} CS_DIG_CONFIG;

typedef struct {
    CS_AN_CONFIG an;
    CS_DIG_CONFIG dig;
} CS_CHAN;

typedef struct {
    char tag[ORC_TAG_SIZE + 4];
    char desc[ORC_DESC_SIZE + 4];
    int type;
    CS_CHAN chan;
} CS_CHAN_CONFIG;
#pragma pack(pop)

_Static_assert(sizeof(CS_D_STATUS) == 32, "CS_D_STATUS layout");
_Static_assert(sizeof(CS_AN_CONFIG) == 172, "CS_AN_CONFIG layout");
_Static_assert(sizeof(CS_DIG_CONFIG) == 136, "CS_DIG_CONFIG layout");
_Static_assert(sizeof(CS_CHAN_CONFIG) == 368, "CS_CHAN_CONFIG layout");

typedef struct {
    float value;
    CS_D_STATUS stat;
    CS_CHAN_CONFIG conf;
    int updated;
} entry_t;

/* One table per (server, prefix); server is NULL for the local store. */
typedef struct table {
    char *server;
    char prefix[ORC_PREFIX_SIZE + 1];
    int reporting;
    entry_t entries[ORC_ENTRIES];
    struct table *next;
} table_t;

typedef struct logger {
    char *server;
    char *name;
    int enabled;
    struct logger *next;
} logger_t;

static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static pthread_cond_t written = PTHREAD_COND_INITIALIZER;
static table_t *tables;
static logger_t *loggers;

static int same_server(const char *a, const char *b)
{
    return a == b || (a && b && strcmp(a, b) == 0);
}

static char *copy_text(const char *text)
{
    return text ? strdup(text) : NULL;
}

/* Called with lock held. NULL for an empty or over-long prefix. */
static table_t *find_table(const char *server, const char *prefix)
{
    if (!prefix || prefix[0] == '\0' || strlen(prefix) > ORC_PREFIX_SIZE)
        return NULL;
    for (table_t *t = tables; t; t = t->next)
        if (same_server(t->server, server) && strcmp(t->prefix, prefix) == 0)
            return t;
    table_t *t = calloc(1, sizeof *t);
    if (!t)
        return NULL;
    t->server = copy_text(server);
    strcpy(t->prefix, prefix);
    t->next = tables;
    tables = t;
    return t;
}

static int in_range(int first, int last)
{
    return first >= 1 && first <= last && last <= ORC_ENTRIES;
}

/* Called with lock held. */
static logger_t *find_logger(const char *server, const char *name, int create)
{
    for (logger_t *l = loggers; l; l = l->next)
        if (same_server(l->server, server) && strcmp(l->name, name) == 0)
            return l;
    if (!create)
        return NULL;
    logger_t *l = calloc(1, sizeof *l);
    if (!l)
        return NULL;
    l->server = copy_text(server);
    l->name = strdup(name);
    l->next = loggers;
    loggers = l;
    return l;
}

enum field { VALUE, STAT, CONF };

static void *field_of(entry_t *e, enum field f)
{
    return f == VALUE ? (void *)&e->value : f == STAT ? (void *)&e->stat : (void *)&e->conf;
}

static size_t field_size(enum field f)
{
    return f == VALUE ? sizeof(float) : f == STAT ? sizeof(CS_D_STATUS) : sizeof(CS_CHAN_CONFIG);
}

/* Copies entries first..last of one field between the store and the caller's records. */
static int transfer(const char *server, const char *prefix, int first, int last, void *records,
                    enum field f, int write)
{
    if (!records || !in_range(first, last))
        return ORC_BAD_ARGS;
    pthread_mutex_lock(&lock);
    table_t *t = find_table(server, prefix);
    if (t) {
        size_t size = field_size(f);
        for (int i = first; i <= last; i++) {
            entry_t *e = &t->entries[i - 1];
            char *record = (char *)records + (size_t)(i - first) * size;
            if (write) {
                memcpy(field_of(e, f), record, size);
                e->updated = 1;
            } else {
                memcpy(record, field_of(e, f), size);
            }
        }
        if (write)
            pthread_cond_broadcast(&written);
    }
    pthread_mutex_unlock(&lock);
    return t ? ORC_OK : ORC_BAD_ARGS;
}

static int set_logger(const char *server, const char *name, int enabled)
{
    if (!name || name[0] == '\0')
        return ORC_BAD_ARGS;
    pthread_mutex_lock(&lock);
    logger_t *l = find_logger(server, name, 1);
    if (l)
        l->enabled = enabled;
    pthread_mutex_unlock(&lock);
    return l ? ORC_OK : ORC_BAD_ARGS;
}

/* Appends one line to <name>.log when the server's (NULL: local) logger is enabled. */
static int log_line(const char *server, const char *name, const char *text)
{
    if (!name || name[0] == '\0' || !text)
        return ORC_BAD_ARGS;
    pthread_mutex_lock(&lock);
    logger_t *l = find_logger(server, name, 0);
    int rc = ORC_REFUSED;
    if (l && l->enabled) {
        char path[1024];
        snprintf(path, sizeof path, "%s.log", name);
        FILE *f = fopen(path, "a");
        rc = f && fprintf(f, "%s\n", text) >= 0 ? ORC_OK : ORC_IO_ERROR;
        if (f && fclose(f) != 0)
            rc = ORC_IO_ERROR;
    }
    pthread_mutex_unlock(&lock);
    return rc;
}

int orc_read_an(const char *prefix, int first, int last, float *values)
{
    return transfer(NULL, prefix, first, last, values, VALUE, 0);
}

int orc_read_stat(const char *prefix, int first, int last, CS_D_STATUS *stat)
{
    return transfer(NULL, prefix, first, last, stat, STAT, 0);
}

int orc_read_config(const char *prefix, int first, int last, CS_CHAN_CONFIG *conf)
{
    return transfer(NULL, prefix, first, last, conf, CONF, 0);
}

int orc_write_an(const char *prefix, int first, int last, float *values)
{
    return transfer(NULL, prefix, first, last, values, VALUE, 1);
}

int orc_write_dig(const char *prefix, int first, int last, CS_D_STATUS *stat)
{
    return transfer(NULL, prefix, first, last, stat, STAT, 1);
}

int orc_write_config(const char *prefix, int first, int last, CS_CHAN_CONFIG *conf)
{
    return transfer(NULL, prefix, first, last, conf, CONF, 1);
}

int orc_enable_logger(const char *logger_name)
{
    return set_logger(NULL, logger_name, 1);
}

int orc_disable_logger(const char *logger_name)
{
    return set_logger(NULL, logger_name, 0);
}

int orc_write_logtext(const char *logger_name, const char *logger_text)
{
    return log_line(NULL, logger_name, logger_text);
}

int orc_control_logger(const char *logger_name, char cmd)
{
    char line[2] = { cmd, '\0' };
    return log_line(NULL, logger_name, line);
}

int orc_start_reports(const char *prefix)
{
    pthread_mutex_lock(&lock);
    table_t *t = find_table(NULL, prefix);
    int rc = !t ? ORC_BAD_ARGS : t->reporting ? ORC_REFUSED : ORC_OK;
    if (rc == ORC_OK)
        t->reporting = 1;
    pthread_mutex_unlock(&lock);
    return rc;
}

/* Writes <prefix>.rpt: a line for each tagged entry (entry, tag, value, units). */
int orc_finish_reports(const char *prefix)
{
    pthread_mutex_lock(&lock);
    table_t *t = find_table(NULL, prefix);
    int rc = !t ? ORC_BAD_ARGS : !t->reporting ? ORC_REFUSED : ORC_OK;
    if (rc == ORC_OK) {
        char path[16];
        snprintf(path, sizeof path, "%s.rpt", prefix);
        FILE *f = fopen(path, "w");
        for (int i = 0; f && i < ORC_ENTRIES; i++) {
            CS_CHAN_CONFIG *c = &t->entries[i].conf;
            if (c->tag[0] != '\0' && fprintf(f, "%d\t%.*s\t%g\t%.*s\n", i + 1, ORC_TAG_SIZE + 4, c->tag,
                                             t->entries[i].value, ORC_UNITS_SIZE + 4, c->chan.an.units) < 0)
                rc = ORC_IO_ERROR;
        }
        if (!f || fclose(f) != 0)
            rc = ORC_IO_ERROR;
        t->reporting = 0;
    }
    pthread_mutex_unlock(&lock);
    return rc;
}

int orc_clear_sig(const char *prefix, int entry)
{
    if (!in_range(entry, entry))
        return ORC_BAD_ARGS;
    pthread_mutex_lock(&lock);
    table_t *t = find_table(NULL, prefix);
    if (t)
        t->entries[entry - 1].updated = 0;
    pthread_mutex_unlock(&lock);
    return t ? ORC_OK : ORC_BAD_ARGS;
}

/* Returns once the entry has been written since its flag was cleared, and clears the flag. */
int orc_wait_update(const char *prefix, int entry)
{
    if (!in_range(entry, entry))
        return ORC_BAD_ARGS;
    struct timespec deadline;
    clock_gettime(CLOCK_REALTIME, &deadline);
    deadline.tv_sec += ORC_WAIT_SECONDS;
    pthread_mutex_lock(&lock);
    table_t *t = find_table(NULL, prefix);
    int rc = t ? ORC_OK : ORC_BAD_ARGS;
    while (rc == ORC_OK && !t->entries[entry - 1].updated)
        if (pthread_cond_timedwait(&written, &lock, &deadline) == ETIMEDOUT && !t->entries[entry - 1].updated)
            rc = ORC_TIMEOUT;
    if (rc == ORC_OK)
        t->entries[entry - 1].updated = 0;
    pthread_mutex_unlock(&lock);
    return rc;
}

int rem_read_an(const char *server, const char *prefix, int first, int last, float *values)
{
    return server ? transfer(server, prefix, first, last, values, VALUE, 0) : ORC_BAD_ARGS;
}

int rem_read_stat(const char *server, const char *prefix, int first, int last, CS_D_STATUS *stat)
{
    return server ? transfer(server, prefix, first, last, stat, STAT, 0) : ORC_BAD_ARGS;
}

int rem_read_config(const char *server, const char *prefix, int first, int last, CS_CHAN_CONFIG *conf)
{
    return server ? transfer(server, prefix, first, last, conf, CONF, 0) : ORC_BAD_ARGS;
}

int rem_write_an(const char *server, const char *prefix, int first, int last, float *values)
{
    return server ? transfer(server, prefix, first, last, values, VALUE, 1) : ORC_BAD_ARGS;
}

int rem_write_dig(const char *server, const char *prefix, int first, int last, CS_D_STATUS *stat)
{
    return server ? transfer(server, prefix, first, last, stat, STAT, 1) : ORC_BAD_ARGS;
}

int rem_write_config(const char *server, const char *prefix, int first, int last, CS_CHAN_CONFIG *conf)
{
    return server ? transfer(server, prefix, first, last, conf, CONF, 1) : ORC_BAD_ARGS;
}

int rem_enable_logger(const char *server, const char *logger_name)
{
    return server ? set_logger(server, logger_name, 1) : ORC_BAD_ARGS;
}

int rem_disable_logger(const char *server, const char *logger_name)
{
    return server ? set_logger(server, logger_name, 0) : ORC_BAD_ARGS;
}

int rem_control_logger(const char *server, const char *logger_name, char cmd)
{
    char line[2] = { cmd, '\0' };
    return server ? log_line(server, logger_name, line) : ORC_BAD_ARGS;
}
