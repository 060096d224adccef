/*
 * Stand-in for PCMR.dll, the CU 361 pump-pit controller (a device; not rebuilt here).
 *
 * A plain controller that keeps real state for every call that src/com/PCMRDLL.cs declares:
 * displays and language, subjects, digital and analog I/O with a simple pump control, alarms
 * and alarm relays, SMS answers, flash configuration files, IO 111 modules and GENIbus replies.
 * It has no window of its own. The build compiles it into libPCMR.so beside DisplayViewer.exe,
 * where Mono finds it for [DllImport("PCMR.dll")].
 *
 * Strings handed back for Marshal.FreeBSTR are malloc'ed with their length in the 4 bytes
 * before the returned pointer, as Mono frees them (see shared NOTES).
 */
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>

typedef int BOOL;
typedef BOOL (*geni_put_t)(const unsigned char *data, uint32_t len);
typedef uint32_t (*geni_get_t)(unsigned char *buffer, uint32_t max_count);

/* ---------------------------------------------------------------- state */

static pthread_mutex_t g_lock = PTHREAD_MUTEX_INITIALIZER;
static int g_created = 0;
static int g_initialized = 0;
static int g_visible = 0;
static volatile int g_shutdown = 0;
static int g_simulating = 0;
static char g_base_dir[1024] = "";
static geni_put_t g_geni_put = NULL;
static geni_get_t g_geni_get = NULL;
static int g_language = 0;
static int g_custom_relay_forced = 0;

/* Displays: number, id, title and the texts shown on them in the developer language (0), Danish (1)
 * and German (2); another language shows the developer texts. */
#define LANGUAGE_COUNT 3

typedef struct
{
    const char *number;
    int id;
    const char *texts[LANGUAGE_COUNT][5];
} display_t;

static const display_t g_displays[] =
{
    { "1", 1, { { "Status", "Pit level", "Pump 1", "Pump 2", "Alarms" },
                { "Status", "Br\xc3\xb8ndniveau", "Pumpe 1", "Pumpe 2", "Alarmer" },
                { "Status", "Schachtniveau", "Pumpe 1", "Pumpe 2", "Alarme" } } },
    { "1.1", 2, { { "Pit level", "Start level", "Stop level", "Pit depth", NULL },
                  { "Br\xc3\xb8ndniveau", "Startniveau", "Stopniveau", "Br\xc3\xb8nddybde", NULL },
                  { "Schachtniveau", "Einschaltniveau", "Ausschaltniveau", "Schachttiefe", NULL } } },
    { "1.2", 3, { { "Pump 1", "Operating hours", "Number of starts", "Motor current", NULL },
                  { "Pumpe 1", "Driftstimer", "Antal starter", "Motorstr\xc3\xb8m", NULL },
                  { "Pumpe 1", "Betriebsstunden", "Anzahl Starts", "Motorstrom", NULL } } },
    { "1.3", 4, { { "Pump 2", "Operating hours", "Number of starts", "Motor current", NULL },
                  { "Pumpe 2", "Driftstimer", "Antal starter", "Motorstr\xc3\xb8m", NULL },
                  { "Pumpe 2", "Betriebsstunden", "Anzahl Starts", "Motorstrom", NULL } } },
    { "2", 10, { { "Alarm status", "Current alarms", "Alarm log", NULL, NULL },
                 { "Alarmstatus", "Aktuelle alarmer", "Alarmlog", NULL, NULL },
                 { "Alarmstatus", "Aktuelle Alarme", "Alarmprotokoll", NULL, NULL } } },
    { "3", 20, { { "Operation", "Pump 1 mode", "Pump 2 mode", NULL, NULL },
                 { "Drift", "Driftsform pumpe 1", "Driftsform pumpe 2", NULL, NULL },
                 { "Betrieb", "Betriebsart Pumpe 1", "Betriebsart Pumpe 2", NULL, NULL } } },
    { "4", 30, { { "Settings", "Pit", "Pumps", "Communication", NULL },
                 { "Indstillinger", "Br\xc3\xb8nd", "Pumper", "Kommunikation", NULL },
                 { "Einstellungen", "Schacht", "Pumpen", "Kommunikation", NULL } } },
    { "4.2", 31, { { "Pit", "Level control", "Pit depth", NULL, NULL },
                   { "Br\xc3\xb8nd", "Niveauregulering", "Br\xc3\xb8nddybde", NULL, NULL },
                   { "Schacht", "Niveauregelung", "Schachttiefe", NULL, NULL } } },
    { "4.2.1", 32, { { "Level control", "Start level", "Stop level", "High level", NULL },
                     { "Niveauregulering", "Startniveau", "Stopniveau", "H\xc3\xb8jt niveau", NULL },
                     { "Niveauregelung", "Einschaltniveau", "Ausschaltniveau", "Hochwasser", NULL } } },
};
#define DISPLAY_COUNT ((int)(sizeof(g_displays) / sizeof(g_displays[0])))
static int g_display = 0;
static int g_selected = 0;

/* Subjects: id, value text and quality (0 available, 1 not available, 2 never available). */
typedef struct
{
    int id;
    char value[256];
    int quality;
} subject_t;

#define MAX_SUBJECTS 256
static subject_t g_subjects[MAX_SUBJECTS];
static int g_subject_count = 0;

#define SUBJECT_SW_VERSION 253
#define SUBJECT_MODE_PUMP_1 306
#define SUBJECT_MODE_PUMP_2 307
#define SUBJECT_PIT_DEPTH 349
#define SUBJECT_START_LEVEL 350
#define SUBJECT_STOP_LEVEL 351
#define SUBJECT_VOLUME_FOR_FLOW 1012
#define SUBJECT_PIT_AREA 4108

static const int g_mode_subjects[6] = { 306, 307, 2153, 2280, 2407, 2534 };

/* I/O: the CU 361 and one IO 351 module (41). */
#define DI_COUNT 12
#define DO_COUNT 9
#define AI_COUNT 5

typedef struct
{
    int logic;     /* 0 NO, 1 NC */
    int function;  /* DiFunction */
    int raw;       /* level on the input */
} di_t;

typedef struct
{
    int function;  /* DoFunction */
    int state;
} do_t;

typedef struct
{
    int type;      /* AiElectricalType */
    int function;  /* AiFunction */
    float min;
    float max;
    float value;   /* internal unit */
    float scale;   /* shown value = value * scale */
    const char *unit;
} ai_t;

enum
{
    DI_EXTERNAL_FAULT = 1, DI_ALARM_RESET = 2, DI_ON_OFF_1 = 4, DI_AUTO_MAN_1 = 5, DI_ON_OFF_2 = 6,
    DI_AUTO_MAN_2 = 7, DI_FLOAT_1 = 8, DI_FLOAT_2 = 9, DI_FLOAT_3 = 10, DI_FEEDBACK_1 = 13,
    DI_FEEDBACK_2 = 14, DI_FAIL_PHASE = 16
};
enum
{
    DO_PUMP_1_START = 5, DO_PUMP_2_START = 6, DO_CUSTOM_RELAY = 8, DO_ALARM_RELAY_CUSTOM = 9,
    DO_ALARM_RELAY_HIGH_LEVEL = 10, DO_ALARM_RELAY_CRITICAL = 11, DO_ALARM_RELAY_ALL = 12,
    DO_ALARM_RELAY_ALL_AND_WARNINGS = 13
};
enum
{
    AI_FLOW = 4, AI_LEVEL_ULTRASONIC = 5, AI_LEVEL_PRESSURE = 6, AI_CURRENT_1 = 7, AI_CURRENT_2 = 8
};

static di_t g_di[DI_COUNT] =
{
    { 0, DI_FLOAT_1, 0 }, { 0, DI_FLOAT_2, 0 }, { 0, DI_FLOAT_3, 0 },
    { 0, DI_ON_OFF_1, 0 }, { 0, DI_AUTO_MAN_1, 1 }, { 0, DI_ON_OFF_2, 0 }, { 0, DI_AUTO_MAN_2, 1 },
    { 0, DI_FEEDBACK_1, 0 }, { 0, DI_FEEDBACK_2, 0 }, { 0, DI_EXTERNAL_FAULT, 0 },
    { 0, DI_FAIL_PHASE, 0 }, { 0, DI_ALARM_RESET, 0 }
};

static do_t g_do[DO_COUNT] =
{
    { DO_PUMP_1_START, 0 }, { DO_PUMP_2_START, 0 }, { DO_ALARM_RELAY_ALL, 0 },
    { DO_ALARM_RELAY_ALL_AND_WARNINGS, 0 }, { DO_ALARM_RELAY_CRITICAL, 0 },
    { DO_ALARM_RELAY_HIGH_LEVEL, 0 }, { DO_CUSTOM_RELAY, 0 }, { DO_ALARM_RELAY_CUSTOM, 0 }, { 0, 0 }
};

static ai_t g_ai[AI_COUNT] =
{
    { 1, AI_LEVEL_ULTRASONIC, 0.0f, 5.0f, 0.0f, 1.0f, "m" },
    { 1, AI_CURRENT_1, 0.0f, 20.0f, 0.0f, 1.0f, "A" },
    { 1, AI_CURRENT_2, 0.0f, 20.0f, 0.0f, 1.0f, "A" },
    { 1, AI_FLOW, 0.0f, 0.1f, 0.0f, 3600.0f, "m\xc2\xb3/h" },
    { 4, 0, 0.0f, 100.0f, 0.0f, 1.0f, "%" }
};

/* Pit settings that are not subjects, kept in the flash configuration. */
static float g_high_level = 2.2f;
static float g_alarm_level = 2.0f;
static float g_dry_running_level = 0.3f;
static const int g_fsw_config[5] = { 1, 21, 22, 0, 0 }; /* dry running, alarm, high level */
#define LEVEL_CONTROL_ULTRASONIC 2

static int g_pump_running[2] = { 0, 0 };

/* Alarms: data point id with error and warning flags. */
typedef struct
{
    int id;
    int error;
    int warning;
} alarm_t;

#define MAX_ALARMS 64
static alarm_t g_alarms[MAX_ALARMS];
static int g_alarm_count = 0;

/* Alarms that the controller raises from its inputs. */
#define ALARM_EXTERNAL_FAULT 1
#define ALARM_PHASE_FAILURE 2
#define ALARM_OOA_PUMP_1 3
#define ALARM_OOA_PUMP_2 4
#define ALARM_FSW_INCONSISTENCY 5
#define ALARM_HIGH_LEVEL 6
static int g_input_alarms[7];
static const char *g_input_alarm_names[7] =
{
    "", "External fault", "Phase failure", "Pump 1 on/off/auto", "Pump 2 on/off/auto",
    "Float switch inconsistency", "High level"
};

/* IO 111 modules: 8 float values and 2 switches each. */
static float g_io111[6][10];

/* Messages for GetMessageFromCu361. */
#define MAX_MESSAGES 32
static char *g_messages[MAX_MESSAGES];
static int g_message_count = 0;

/* GENIbus data items that SET stores and GET reads, per class. */
static unsigned char g_geni_items[8][256];

/* ---------------------------------------------------------------- helpers */

static char *make_bstr(const char *text)
{
    size_t n = strlen(text);
    char *p = (char *)malloc(4 + n + 1);
    uint32_t len = (uint32_t)n;
    memcpy(p, &len, 4);
    memcpy(p + 4, text, n + 1);
    return p + 4;
}

static void queue_message(const char *text)
{
    if (g_message_count < MAX_MESSAGES)
    {
        g_messages[g_message_count++] = strdup(text);
    }
}

static subject_t *find_subject(int id, int create)
{
    for (int i = 0; i < g_subject_count; i++)
    {
        if (g_subjects[i].id == id)
        {
            return &g_subjects[i];
        }
    }
    if (create && g_subject_count < MAX_SUBJECTS)
    {
        subject_t *s = &g_subjects[g_subject_count++];
        s->id = id;
        s->value[0] = 0;
        s->quality = 0;
        return s;
    }
    return NULL;
}

static void set_subject(int id, const char *value)
{
    subject_t *s = find_subject(id, 1);
    if (s != NULL)
    {
        snprintf(s->value, sizeof(s->value), "%s", value);
    }
}

static void set_subject_float(int id, float value)
{
    char text[64];
    snprintf(text, sizeof(text), "%g", value);
    set_subject(id, text);
}

/* The subject as a number, or -1 when it is not one or not available. */
static float subject_float(int id)
{
    subject_t *s = find_subject(id, 0);
    if (s == NULL || s->quality != 0 || s->value[0] == 0)
    {
        return -1.0f;
    }
    char text[256];
    snprintf(text, sizeof(text), "%s", s->value);
    for (char *c = text; *c; c++)
    {
        if (*c == ',')
        {
            *c = '.';
        }
    }
    char *end = NULL;
    double v = strtod(text, &end);
    while (end != NULL && *end == ' ')
    {
        end++;
    }
    if (end == text || end == NULL || *end != 0)
    {
        return -1.0f;
    }
    return (float)v;
}

static void default_subjects(void)
{
    g_subject_count = 0;
    set_subject(SUBJECT_SW_VERSION, "CU 361 stand-in V01.00");
    for (int i = 0; i < 6; i++)
    {
        set_subject(g_mode_subjects[i], "0");
    }
    set_subject(SUBJECT_PIT_DEPTH, "2.5");
    set_subject(SUBJECT_START_LEVEL, "1.5");
    set_subject(SUBJECT_STOP_LEVEL, "0.5");
    set_subject(SUBJECT_VOLUME_FOR_FLOW, "4");
    set_subject(SUBJECT_PIT_AREA, "4");
}

static int find_di(int function)
{
    for (int i = 0; i < DI_COUNT; i++)
    {
        if (g_di[i].function == function)
        {
            return i;
        }
    }
    return -1;
}

static int di_active(int function)
{
    int i = find_di(function);
    return i >= 0 && (g_di[i].raw != g_di[i].logic);
}

static void set_do(int function, int state)
{
    for (int i = 0; i < DO_COUNT; i++)
    {
        if (g_do[i].function == function)
        {
            g_do[i].state = state;
        }
    }
}

static float level(void)
{
    for (int i = 0; i < AI_COUNT; i++)
    {
        if (g_ai[i].function == AI_LEVEL_ULTRASONIC || g_ai[i].function == AI_LEVEL_PRESSURE)
        {
            return g_ai[i].value;
        }
    }
    return 0.0f;
}

/* Operation mode of pump 0 or 1 from its inputs: 0 off, 1 on, 2 auto, -1 both high. */
static int pump_mode(int pump)
{
    int on = di_active(pump == 0 ? DI_ON_OFF_1 : DI_ON_OFF_2);
    int automatic = di_active(pump == 0 ? DI_AUTO_MAN_1 : DI_AUTO_MAN_2);
    if (on && automatic)
    {
        return -1;
    }
    return on ? 1 : (automatic ? 2 : 0);
}

static int any_alarm(int errors, int warnings)
{
    for (int i = 0; i < g_alarm_count; i++)
    {
        if ((errors && g_alarms[i].error) || (warnings && g_alarms[i].warning))
        {
            return 1;
        }
    }
    for (int i = 1; i < 7; i++)
    {
        if (errors && g_input_alarms[i])
        {
            return 1;
        }
    }
    return 0;
}

/* One control cycle: pump modes and starts, input alarms and the relay outputs. */
static void control(void)
{
    float lvl = level();
    float start = subject_float(SUBJECT_START_LEVEL);
    float stop = subject_float(SUBJECT_STOP_LEVEL);

    g_input_alarms[ALARM_EXTERNAL_FAULT] = di_active(DI_EXTERNAL_FAULT);
    g_input_alarms[ALARM_PHASE_FAILURE] = di_active(DI_FAIL_PHASE);
    g_input_alarms[ALARM_FSW_INCONSISTENCY] =
        (di_active(DI_FLOAT_3) && !di_active(DI_FLOAT_2)) || (di_active(DI_FLOAT_2) && !di_active(DI_FLOAT_1));
    g_input_alarms[ALARM_HIGH_LEVEL] = lvl >= g_high_level || di_active(DI_FLOAT_3);

    for (int p = 0; p < 2; p++)
    {
        int mode = pump_mode(p);
        g_input_alarms[p == 0 ? ALARM_OOA_PUMP_1 : ALARM_OOA_PUMP_2] = (mode == -1);
        set_subject_float(g_mode_subjects[p], (float)(mode < 0 ? 0 : mode));
        if (mode == 1)
        {
            g_pump_running[p] = 1;
        }
        else if (mode == 2 && !g_input_alarms[ALARM_PHASE_FAILURE])
        {
            if (lvl >= start)
            {
                g_pump_running[p] = 1;
            }
            else if (lvl <= stop)
            {
                g_pump_running[p] = 0;
            }
        }
        else
        {
            g_pump_running[p] = 0;
        }
    }
    set_do(DO_PUMP_1_START, g_pump_running[0]);
    set_do(DO_PUMP_2_START, g_pump_running[1]);
    set_do(DO_ALARM_RELAY_ALL, any_alarm(1, 0));
    set_do(DO_ALARM_RELAY_ALL_AND_WARNINGS, any_alarm(1, 1));
    set_do(DO_ALARM_RELAY_CRITICAL, g_input_alarms[ALARM_PHASE_FAILURE] || g_input_alarms[ALARM_EXTERNAL_FAULT]);
    set_do(DO_ALARM_RELAY_HIGH_LEVEL, g_input_alarms[ALARM_HIGH_LEVEL]);
    set_do(DO_ALARM_RELAY_CUSTOM, any_alarm(0, 1));
    set_do(DO_CUSTOM_RELAY, g_custom_relay_forced);
}

static unsigned short geni_crc(const unsigned char *data, int length)
{
    unsigned short crc = 0xffff;
    for (int i = 0; i < length; i++)
    {
        crc ^= (unsigned short)(data[i] << 8);
        for (int j = 0; j < 8; j++)
        {
            crc = (crc & 0x8000) ? (unsigned short)((crc << 1) ^ 0x1021) : (unsigned short)(crc << 1);
        }
    }
    return crc;
}

/* Answers one GENIbus request (start byte 0x27) with a reply (0x24). */
static void geni_answer(const unsigned char *request, uint32_t count)
{
    if (count < 6 || request[0] != 0x27 || (uint32_t)request[1] + 4 > count)
    {
        return;
    }
    int length = request[1];
    unsigned short crc = (unsigned short)~geni_crc(request + 1, length + 1);
    if (request[length + 2] != (crc >> 8) || request[length + 3] != (crc & 0xff))
    {
        return;
    }
    unsigned char reply[260];
    int r = 4;
    int i = 4;
    while (i + 1 < length + 2 && r < 250)
    {
        int apdu_class = request[i] & 0x07;
        int operation = request[i + 1] >> 6;
        int apdu_length = request[i + 1] & 0x3f;
        const unsigned char *items = request + i + 2;
        if (i + 2 + apdu_length > length + 2)
        {
            break;
        }
        reply[r++] = (unsigned char)request[i];
        int length_index = r++;
        int data = 0;
        for (int k = 0; k < apdu_length && r < 250; k++)
        {
            if (operation == 0)
            {
                reply[r++] = g_geni_items[apdu_class][items[k]];
                data++;
            }
            else if (operation == 2 && k + 1 < apdu_length)
            {
                g_geni_items[apdu_class][items[k]] = items[k + 1];
                k++;
            }
        }
        reply[length_index] = (unsigned char)data;
        i += 2 + apdu_length;
    }
    reply[0] = 0x24;
    reply[1] = (unsigned char)(r - 2);
    reply[2] = request[3];
    reply[3] = request[2];
    crc = (unsigned short)~geni_crc(reply + 1, r - 1);
    reply[r++] = (unsigned char)(crc >> 8);
    reply[r++] = (unsigned char)(crc & 0xff);
    if (g_geni_put != NULL)
    {
        g_geni_put(reply, (uint32_t)r);
    }
}

static void normalize_path(char *path)
{
    for (char *c = path; *c; c++)
    {
        if (*c == '\\')
        {
            *c = '/';
        }
    }
}

static void folder_file(char *out, size_t size, const char *folder, const char *name)
{
    snprintf(out, size, "%s", folder);
    normalize_path(out);
    size_t n = strlen(out);
    if (n > 0 && out[n - 1] != '/')
    {
        snprintf(out + n, size - n, "/");
    }
    n = strlen(out);
    snprintf(out + n, size - n, "%s", name);
}

/* A blank picture of the display: a 24-bit BMP of 240 x 160 pixels. */
static void write_blank_bmp(const char *path)
{
    const int width = 240;
    const int height = 160;
    const int row = width * 3;
    const int size = 54 + row * height;
    unsigned char header[54] = { 'B', 'M' };
    header[2] = size & 0xff;
    header[3] = (size >> 8) & 0xff;
    header[4] = (size >> 16) & 0xff;
    header[10] = 54;
    header[14] = 40;
    header[18] = width & 0xff;
    header[19] = width >> 8;
    header[22] = height & 0xff;
    header[23] = height >> 8;
    header[26] = 1;
    header[28] = 24;
    FILE *f = fopen(path, "wb");
    if (f == NULL)
    {
        return;
    }
    fwrite(header, 1, sizeof(header), f);
    unsigned char *pixels = (unsigned char *)malloc(row);
    memset(pixels, 0xd0, row);
    for (int y = 0; y < height; y++)
    {
        fwrite(pixels, 1, row, f);
    }
    free(pixels);
    fclose(f);
}

/* Writes the texts of display d in the current language, each with its length in characters. */
static void export_display(FILE *f, const char *first_column, int d)
{
    const char *const *texts = g_displays[d].texts[g_language >= 0 && g_language < LANGUAGE_COUNT ? g_language : 0];
    for (int t = 0; t < 5 && texts[t] != NULL; t++)
    {
        if (first_column != NULL)
        {
            fprintf(f, "%s;", first_column);
        }
        int length = 0;
        for (const char *c = texts[t]; *c; c++)
        {
            length += (*c & 0xc0) != 0x80;
        }
        fprintf(f, "%s;%d;%s;%d\n", g_displays[d].number, g_language, texts[t], length);
    }
}

/* ---------------------------------------------------------------- life */

void SetGeniCallbacks(geni_put_t from_cu, geni_get_t to_cu)
{
    pthread_mutex_lock(&g_lock);
    g_geni_put = from_cu;
    g_geni_get = to_cu;
    pthread_mutex_unlock(&g_lock);
}

int RunController(void *parent_window, const char *base_directory, BOOL use_excel)
{
    (void)parent_window;
    (void)use_excel;
    pthread_mutex_lock(&g_lock);
    snprintf(g_base_dir, sizeof(g_base_dir), "%s", base_directory != NULL ? base_directory : "");
    default_subjects();
    g_created = 1;
    g_shutdown = 0;
    g_visible = 1;
    control();
    g_initialized = 1;
    pthread_mutex_unlock(&g_lock);

    unsigned char telegram[259];
    while (!g_shutdown)
    {
        pthread_mutex_lock(&g_lock);
        control();
        geni_get_t get = g_geni_get;
        pthread_mutex_unlock(&g_lock);
        if (get != NULL)
        {
            uint32_t n;
            while ((n = get(telegram, sizeof(telegram))) > 0)
            {
                pthread_mutex_lock(&g_lock);
                geni_answer(telegram, n);
                pthread_mutex_unlock(&g_lock);
            }
        }
        usleep(50000);
    }

    pthread_mutex_lock(&g_lock);
    g_initialized = 0;
    g_created = 0;
    g_visible = 0;
    pthread_mutex_unlock(&g_lock);
    return 0;
}

void ShutDownControllerNow(void)
{
    g_shutdown = 1;
}

BOOL IsControllerCreated(void)
{
    return g_created;
}

BOOL IsControllerInitialized(void)
{
    return g_initialized;
}

BOOL IsControllerVisible(void)
{
    return g_visible;
}

void ShowController(void)
{
    g_visible = 1;
}

void HideController(void)
{
    g_visible = 0;
}

/* ---------------------------------------------------------------- displays */

int LoadDisplay(const char *display_name)
{
    int found = 0;
    pthread_mutex_lock(&g_lock);
    for (int d = 0; d < DISPLAY_COUNT; d++)
    {
        if (display_name != NULL && strcmp(g_displays[d].number, display_name) == 0)
        {
            g_display = d;
            g_selected = 0;
            found = 1;
        }
    }
    pthread_mutex_unlock(&g_lock);
    return found;
}

void LoadDisplayId(int display_id)
{
    pthread_mutex_lock(&g_lock);
    for (int d = 0; d < DISPLAY_COUNT; d++)
    {
        if (g_displays[d].id == display_id)
        {
            g_display = d;
            g_selected = 0;
        }
    }
    pthread_mutex_unlock(&g_lock);
}

void SelectListViewItem(int index)
{
    pthread_mutex_lock(&g_lock);
    g_selected = index;
    pthread_mutex_unlock(&g_lock);
}

static int find_display(const char *number)
{
    for (int d = 0; d < DISPLAY_COUNT; d++)
    {
        if (strcmp(g_displays[d].number, number) == 0)
        {
            return d;
        }
    }
    return -1;
}

/* Up and down move the selection, OK and Next open the selected child, Esc the parent, Home 1. */
void KeyPress(int key)
{
    pthread_mutex_lock(&g_lock);
    char number[32];
    int d;
    switch (key)
    {
        case 17:
            if (g_selected > 0)
            {
                g_selected--;
            }
            break;
        case 19:
            g_selected++;
            break;
        case 13:
        case 18:
            snprintf(number, sizeof(number), "%s.%d", g_displays[g_display].number, g_selected + 1);
            d = find_display(number);
            if (d >= 0)
            {
                g_display = d;
                g_selected = 0;
            }
            break;
        case 27:
            snprintf(number, sizeof(number), "%s", g_displays[g_display].number);
            if (strrchr(number, '.') != NULL)
            {
                *strrchr(number, '.') = 0;
                d = find_display(number);
                if (d >= 0)
                {
                    g_display = d;
                    g_selected = 0;
                }
            }
            break;
        case 23:
            g_display = 0;
            g_selected = 0;
            break;
        default:
            break;
    }
    pthread_mutex_unlock(&g_lock);
}

void SetLanguage(int language_id)
{
    g_language = language_id;
}

int GetLanguage(void)
{
    return g_language;
}

void DumpCurrentDisplay(void)
{
    char path[1200];
    folder_file(path, sizeof(path), g_base_dir, "0000.bmp");
    write_blank_bmp(path);
}

void DumpDeveloperDisplays(void)
{
    for (int d = 0; d < DISPLAY_COUNT; d++)
    {
        char name[64];
        char path[1200];
        snprintf(name, sizeof(name), "%s.bmp", g_displays[d].number);
        folder_file(path, sizeof(path), g_base_dir, name);
        write_blank_bmp(path);
    }
}

void ExportStringLengths(const char *filename)
{
    char path[1200];
    snprintf(path, sizeof(path), "%s", filename);
    normalize_path(path);
    FILE *f = fopen(path, "w");
    if (f == NULL)
    {
        return;
    }
    pthread_mutex_lock(&g_lock);
    fprintf(f, "Display;Language;String;Length\n");
    for (int d = 0; d < DISPLAY_COUNT; d++)
    {
        export_display(f, NULL, d);
    }
    pthread_mutex_unlock(&g_lock);
    fclose(f);
}

void ExportStringLengthsAdvanced(const char *filename, const char *first_column, BOOL include_header,
                                 BOOL only_current_display)
{
    char path[1200];
    snprintf(path, sizeof(path), "%s", filename);
    normalize_path(path);
    FILE *f = fopen(path, include_header ? "w" : "a");
    if (f == NULL)
    {
        return;
    }
    pthread_mutex_lock(&g_lock);
    if (include_header)
    {
        fprintf(f, "Screen;Display;Language;String;Length\n");
    }
    for (int d = 0; d < DISPLAY_COUNT; d++)
    {
        if (!only_current_display || d == g_display)
        {
            export_display(f, first_column, d);
        }
    }
    pthread_mutex_unlock(&g_lock);
    fclose(f);
}

/* ---------------------------------------------------------------- GSM 03.38 */

static const unsigned short g_gsm_alphabet[128] =
{
    0x40, 0xa3, 0x24, 0xa5, 0xe8, 0xe9, 0xf9, 0xec, 0xf2, 0xc7, 0x0a, 0xd8, 0xf8, 0x0d, 0xc5, 0xe5,
    0x394, 0x5f, 0x3a6, 0x393, 0x39b, 0x3a9, 0x3a0, 0x3a8, 0x3a3, 0x398, 0x39e, 0x1b, 0xc6, 0xe6, 0xdf, 0xc9,
    0x20, 0x21, 0x22, 0x23, 0xa4, 0x25, 0x26, 0x27, 0x28, 0x29, 0x2a, 0x2b, 0x2c, 0x2d, 0x2e, 0x2f,
    0x30, 0x31, 0x32, 0x33, 0x34, 0x35, 0x36, 0x37, 0x38, 0x39, 0x3a, 0x3b, 0x3c, 0x3d, 0x3e, 0x3f,
    0xa1, 0x41, 0x42, 0x43, 0x44, 0x45, 0x46, 0x47, 0x48, 0x49, 0x4a, 0x4b, 0x4c, 0x4d, 0x4e, 0x4f,
    0x50, 0x51, 0x52, 0x53, 0x54, 0x55, 0x56, 0x57, 0x58, 0x59, 0x5a, 0xc4, 0xd6, 0xd1, 0xdc, 0xa7,
    0xbf, 0x61, 0x62, 0x63, 0x64, 0x65, 0x66, 0x67, 0x68, 0x69, 0x6a, 0x6b, 0x6c, 0x6d, 0x6e, 0x6f,
    0x70, 0x71, 0x72, 0x73, 0x74, 0x75, 0x76, 0x77, 0x78, 0x79, 0x7a, 0xe4, 0xf6, 0xf1, 0xfc, 0xe0
};

static const unsigned short g_gsm_extension[10][2] =
{
    { 0x0c, 0x0a }, { 0x5e, 0x14 }, { 0x7b, 0x28 }, { 0x7d, 0x29 }, { 0x5c, 0x2f },
    { 0x5b, 0x3c }, { 0x7e, 0x3d }, { 0x5d, 0x3e }, { 0x7c, 0x40 }, { 0x20ac, 0x65 }
};

/* Reads the next character of a UTF-8 file; -1 at its end. */
static long get_utf8(FILE *in)
{
    int c = fgetc(in);
    if (c == EOF)
    {
        return -1;
    }
    unsigned int code = (unsigned int)c;
    int extra = 0;
    if (c >= 0xf0)
    {
        code = c & 0x07;
        extra = 3;
    }
    else if (c >= 0xe0)
    {
        code = c & 0x0f;
        extra = 2;
    }
    else if (c >= 0xc0)
    {
        code = c & 0x1f;
        extra = 1;
    }
    for (int k = 0; k < extra && (c = fgetc(in)) != EOF; k++)
    {
        code = (code << 6) | (c & 0x3f);
    }
    return code;
}

static void put_utf8(FILE *out, unsigned int code)
{
    if (code < 0x80)
    {
        fputc(code, out);
        return;
    }
    int extra = code < 0x800 ? 1 : code < 0x10000 ? 2 : 3;
    fputc((0xff00 >> (extra + 1) | code >> (6 * extra)) & 0xff, out);
    for (int k = extra - 1; k >= 0; k--)
    {
        fputc(0x80 | ((code >> (6 * k)) & 0x3f), out);
    }
}

/* The GSM 03.38 septets of a character (one a byte, 0x1b before one of the extension table);
 * returns how many, 0 when it has none. */
static int gsm_septets(unsigned int code, unsigned char *septets)
{
    for (int g = 0; g < 128; g++)
    {
        if (g_gsm_alphabet[g] == code && g != 0x1b)
        {
            septets[0] = (unsigned char)g;
            return 1;
        }
    }
    for (int e = 0; e < 10; e++)
    {
        if (g_gsm_extension[e][0] == code)
        {
            septets[0] = 0x1b;
            septets[1] = (unsigned char)g_gsm_extension[e][1];
            return 2;
        }
    }
    return 0;
}

/* The conversion test of the developer tool's GSM3.38 tab. A UTF-8 text file is written in GSM
 * 03.38 to "<name>_1_gsm338.txt" when every character has a septet, else in UCS-2 as ASCII hex
 * (four digits a character) to "<name>_1_ucs-2.txt"; that file is then converted back to UTF-8 in
 * "<name>_2_uft8.txt". <name> is the input's path without its extension. Returns 0 when a file
 * cannot be read or written. */
int TestGSM388Conversion(const char *filename)
{
    char path[1200];
    char out_path[1220];
    snprintf(path, sizeof(path), "%s", filename);
    normalize_path(path);
    FILE *in = fopen(path, "rb");
    if (in == NULL)
    {
        return 0;
    }
    char *dot = strrchr(path, '.');
    if (dot != NULL && strchr(dot, '/') == NULL)
    {
        *dot = 0;
    }
    unsigned char septets[2];
    long code;
    int fits = 1;
    while ((code = get_utf8(in)) >= 0)
    {
        fits = fits && (code == 0xfeff || gsm_septets(code, septets) > 0);
    }
    rewind(in);
    snprintf(out_path, sizeof(out_path), "%s%s", path, fits ? "_1_gsm338.txt" : "_1_ucs-2.txt");
    FILE *out = fopen(out_path, "wb");
    if (out == NULL)
    {
        fclose(in);
        return 0;
    }
    while ((code = get_utf8(in)) >= 0)
    {
        if (code == 0xfeff)
        {
            continue;
        }
        if (fits)
        {
            fwrite(septets, 1, gsm_septets(code, septets), out);
        }
        else if (code < 0x10000)
        {
            fprintf(out, "%04lX", code);
        }
        else
        {
            fprintf(out, "%04lX%04lX", 0xd800 + ((code - 0x10000) >> 10), 0xdc00 + ((code - 0x10000) & 0x3ff));
        }
    }
    fclose(in);
    fclose(out);

    in = fopen(out_path, "rb");
    snprintf(out_path, sizeof(out_path), "%s_2_uft8.txt", path);
    out = in != NULL ? fopen(out_path, "wb") : NULL;
    if (out == NULL)
    {
        if (in != NULL)
        {
            fclose(in);
        }
        return 0;
    }
    int c;
    unsigned int unit;
    unsigned int low;
    while (fits && (c = fgetc(in)) != EOF)
    {
        if (c != 0x1b)
        {
            put_utf8(out, g_gsm_alphabet[c & 0x7f]);
        }
        else if ((c = fgetc(in)) != EOF)
        {
            for (int e = 0; e < 10; e++)
            {
                if (g_gsm_extension[e][1] == c)
                {
                    put_utf8(out, g_gsm_extension[e][0]);
                }
            }
        }
    }
    while (!fits && fscanf(in, "%4X", &unit) == 1)
    {
        if (unit >= 0xd800 && unit < 0xdc00 && fscanf(in, "%4X", &low) == 1)
        {
            unit = 0x10000 + ((unit - 0xd800) << 10) + (low - 0xdc00);
        }
        put_utf8(out, unit);
    }
    fclose(in);
    fclose(out);
    return 1;
}

/* ---------------------------------------------------------------- subjects */

/* The value arrives as a managed byte array with no terminator; both Mono and .NET keep an
 * array's element count in the machine word just before its first element. */
int SetSubjectValue(int subject_id, const unsigned char *utf8_value)
{
    if (utf8_value == NULL)
    {
        return 0;
    }
    size_t length = (size_t)((const uintptr_t *)utf8_value)[-1];
    if (length > 255)
    {
        length = strnlen((const char *)utf8_value, 255);
    }
    char text[256];
    memcpy(text, utf8_value, length);
    text[length] = 0;
    pthread_mutex_lock(&g_lock);
    set_subject(subject_id, text);
    pthread_mutex_unlock(&g_lock);
    return 1;
}

float GetSubjectValueAsFloat(int subject_id)
{
    pthread_mutex_lock(&g_lock);
    float v = subject_float(subject_id);
    pthread_mutex_unlock(&g_lock);
    return v;
}

char *GetSubjectValueAsString(int subject_id)
{
    pthread_mutex_lock(&g_lock);
    subject_t *s = find_subject(subject_id, 0);
    char *result;
    if (s == NULL)
    {
        result = make_bstr("");
    }
    else if (s->quality == 1)
    {
        result = make_bstr("--");
    }
    else if (s->quality == 2)
    {
        result = make_bstr("");
    }
    else
    {
        result = make_bstr(s->value);
    }
    pthread_mutex_unlock(&g_lock);
    return result;
}

void SetSubjectQuality(int subject_id, int quality)
{
    pthread_mutex_lock(&g_lock);
    subject_t *s = find_subject(subject_id, 1);
    if (s != NULL)
    {
        s->quality = quality;
    }
    pthread_mutex_unlock(&g_lock);
}

/* ---------------------------------------------------------------- I/O and simulation */

void SetDiValue(int index, BOOL is_high)
{
    pthread_mutex_lock(&g_lock);
    if (index >= 0 && index < DI_COUNT)
    {
        g_di[index].raw = is_high ? 1 : 0;
        control();
    }
    pthread_mutex_unlock(&g_lock);
}

void SetAiValueInPercent(int index, float value_in_percent)
{
    pthread_mutex_lock(&g_lock);
    if (index >= 0 && index < AI_COUNT)
    {
        g_ai[index].value = g_ai[index].min + (g_ai[index].max - g_ai[index].min) * value_in_percent / 100.0f;
        control();
    }
    pthread_mutex_unlock(&g_lock);
}

void SetAiValueInInternalUnit(int index, float value)
{
    pthread_mutex_lock(&g_lock);
    if (index >= 0 && index < AI_COUNT)
    {
        g_ai[index].value = value;
        control();
    }
    pthread_mutex_unlock(&g_lock);
}

void StartSimulation(void)
{
    g_simulating = 1;
}

void StopSimulation(void)
{
    g_simulating = 0;
}

char *GetDIValues(void)
{
    char text[1024] = "";
    pthread_mutex_lock(&g_lock);
    for (int i = 0; i < DI_COUNT; i++)
    {
        int state = g_di[i].function == 0 ? 2 : (g_di[i].raw != g_di[i].logic);
        size_t n = strlen(text);
        snprintf(text + n, sizeof(text) - n, "%d;%d;%d;", g_di[i].logic, state, g_di[i].function);
    }
    pthread_mutex_unlock(&g_lock);
    return make_bstr(text);
}

char *GetDOValues(void)
{
    char text[1024] = "";
    pthread_mutex_lock(&g_lock);
    for (int i = 0; i < DO_COUNT; i++)
    {
        size_t n = strlen(text);
        snprintf(text + n, sizeof(text) - n, "%d;%d;", g_do[i].state, g_do[i].function);
    }
    pthread_mutex_unlock(&g_lock);
    return make_bstr(text);
}

char *GetAIValues(void)
{
    char text[1024] = "";
    pthread_mutex_lock(&g_lock);
    for (int i = 0; i < AI_COUNT; i++)
    {
        size_t n = strlen(text);
        snprintf(text + n, sizeof(text) - n, "%d;%d;%.2f %s;", g_ai[i].type, g_ai[i].function,
                 g_ai[i].value * g_ai[i].scale, g_ai[i].unit);
    }
    pthread_mutex_unlock(&g_lock);
    return make_bstr(text);
}

/* "Version 0.4" and 28 fields: level availability (0 = available), levels, depth, volume,
 * level control type, float switch configuration, pump states and VFD frequencies (-1: none). */
char *GetSimuValues(void)
{
    char text[1024];
    pthread_mutex_lock(&g_lock);
    float depth = subject_float(SUBJECT_PIT_DEPTH);
    float area = subject_float(SUBJECT_PIT_AREA);
    int n = snprintf(text, sizeof(text), "Version 0.4;0;0;0;0;%.3f;%.3f;%.3f;%.3f;%.3f;%.3f;%d;",
                     level(), g_high_level, g_alarm_level, g_dry_running_level, depth, depth * area,
                     LEVEL_CONTROL_ULTRASONIC);
    for (int i = 0; i < 5; i++)
    {
        n += snprintf(text + n, sizeof(text) - n, "%d;", g_fsw_config[i]);
    }
    for (int p = 0; p < 6; p++)
    {
        int state = 0;
        if (p < 2)
        {
            state = pump_mode(p) == 0 ? 1 : (g_pump_running[p] ? 3 : 2);
        }
        n += snprintf(text + n, sizeof(text) - n, "%d;", state);
    }
    for (int p = 0; p < 6; p++)
    {
        n += snprintf(text + n, sizeof(text) - n, "-1%s", p < 5 ? ";" : "");
    }
    pthread_mutex_unlock(&g_lock);
    return make_bstr(text);
}

void SetIO111Values(int module_no, float t, float pt100, float pt1000, float tmb, float tsb, float wio,
                    float r, float v, int m, int ts)
{
    if (module_no < 0 || module_no >= 6)
    {
        return;
    }
    float values[10] = { t, pt100, pt1000, tmb, tsb, wio, r, v, (float)m, (float)ts };
    pthread_mutex_lock(&g_lock);
    for (int i = 0; i < 10; i++)
    {
        if (values[i] != -1.0f)
        {
            g_io111[module_no][i] = values[i];
        }
    }
    pthread_mutex_unlock(&g_lock);
}

char *GetIO111Values(int module_no)
{
    char text[512] = "";
    if (module_no < 0 || module_no >= 6)
    {
        return make_bstr("");
    }
    pthread_mutex_lock(&g_lock);
    for (int i = 0; i < 10; i++)
    {
        size_t n = strlen(text);
        if (i < 8)
        {
            snprintf(text + n, sizeof(text) - n, "%g;", g_io111[module_no][i]);
        }
        else
        {
            snprintf(text + n, sizeof(text) - n, "%d;", (int)g_io111[module_no][i]);
        }
    }
    pthread_mutex_unlock(&g_lock);
    return make_bstr(text);
}

/* ---------------------------------------------------------------- alarms, SMS, messages */

void SimulateAlarm(int alarm_data_point_id, BOOL error_is_present, BOOL warning_is_present)
{
    pthread_mutex_lock(&g_lock);
    alarm_t *a = NULL;
    for (int i = 0; i < g_alarm_count; i++)
    {
        if (g_alarms[i].id == alarm_data_point_id)
        {
            a = &g_alarms[i];
        }
    }
    if (a == NULL && g_alarm_count < MAX_ALARMS)
    {
        a = &g_alarms[g_alarm_count++];
        a->id = alarm_data_point_id;
    }
    if (a != NULL)
    {
        a->error = error_is_present ? 1 : 0;
        a->warning = warning_is_present ? 1 : 0;
    }
    control();
    pthread_mutex_unlock(&g_lock);
}

/* The answer to an SMS command, computed from the controller's state. */
static void sms_answer(const char *message, char *answer, size_t size)
{
    char command[64] = "";
    size_t k = 0;
    while (*message == ' ')
    {
        message++;
    }
    while (message[k] != 0 && message[k] != ' ' && k + 1 < sizeof(command))
    {
        command[k] = (char)(message[k] >= 'A' && message[k] <= 'Z' ? message[k] + 32 : message[k]);
        k++;
    }
    command[k] = 0;
    if (strcmp(command, "status") == 0)
    {
        snprintf(answer, size, "Level %.2f m. Pump 1 %s, pump 2 %s.", level(),
                 g_pump_running[0] ? "running" : "stopped", g_pump_running[1] ? "running" : "stopped");
    }
    else if (strcmp(command, "getalarms") == 0)
    {
        size_t n = (size_t)snprintf(answer, size, "Alarms:");
        int count = 0;
        for (int i = 1; i < 7; i++)
        {
            if (g_input_alarms[i] && n < size)
            {
                n += (size_t)snprintf(answer + n, size - n, " %s.", g_input_alarm_names[i]);
                count++;
            }
        }
        for (int i = 0; i < g_alarm_count; i++)
        {
            if ((g_alarms[i].error || g_alarms[i].warning) && n < size)
            {
                n += (size_t)snprintf(answer + n, size - n, " %d %s.", g_alarms[i].id,
                                      g_alarms[i].error ? "alarm" : "warning");
                count++;
            }
        }
        if (count == 0 && n < size)
        {
            snprintf(answer + n, size - n, " none.");
        }
    }
    else if (strcmp(command, "forcerelay") == 0 || strcmp(command, "releaserelay") == 0)
    {
        g_custom_relay_forced = strcmp(command, "forcerelay") == 0;
        control();
        snprintf(answer, size, "Custom relay %s.", g_custom_relay_forced ? "forced on" : "released");
    }
    else if (strcmp(command, "alarmreset") == 0 || strcmp(command, "ack") == 0)
    {
        snprintf(answer, size, "%s. %d active alarms.", strcmp(command, "ack") == 0 ? "Alarms acknowledged" : "Alarms reset",
                 any_alarm(1, 1));
    }
    else if (strcmp(command, "auto") == 0 || strcmp(command, "interlock") == 0)
    {
        snprintf(answer, size, "Pump 1 mode %d, pump 2 mode %d.", pump_mode(0), pump_mode(1));
    }
    else if (strcmp(command, "signallevel") == 0)
    {
        snprintf(answer, size, "Signal level: %d of 5.", g_simulating ? 4 : 3);
    }
    else if (strcmp(command, "help") == 0)
    {
        snprintf(answer, size, "Commands: Ack AlarmReset GetAlarms Status Auto Interlock ForceRelay ReleaseRelay SignalLevel");
    }
    else
    {
        snprintf(answer, size, "Unknown command: %s", message);
    }
}

void SendSmsToCu361(const char *message, const char *from_number)
{
    char answer[512];
    char sms[600];
    pthread_mutex_lock(&g_lock);
    sms_answer(message != NULL ? message : "", answer, sizeof(answer));
    snprintf(sms, sizeof(sms), "SMS;%s;%s", from_number != NULL ? from_number : "", answer);
    queue_message(sms);
    pthread_mutex_unlock(&g_lock);
}

char *GetMessageFromCu361(void)
{
    char *result = NULL;
    pthread_mutex_lock(&g_lock);
    if (g_message_count > 0)
    {
        result = make_bstr(g_messages[0]);
        free(g_messages[0]);
        memmove(g_messages, g_messages + 1, sizeof(char *) * (size_t)(g_message_count - 1));
        g_message_count--;
    }
    pthread_mutex_unlock(&g_lock);
    return result;
}

/* ---------------------------------------------------------------- flash configuration */

/* flash_block_config.bin holds the settings as lines of text: subjects, language and levels. */
void SaveFlashFilesToFolder(const char *folder)
{
    char path[1200];
    char message[1300];
    folder_file(path, sizeof(path), folder, "flash_block_config.bin");
    pthread_mutex_lock(&g_lock);
    FILE *f = fopen(path, "w");
    if (f == NULL)
    {
        snprintf(message, sizeof(message), "Failed to save the configuration to %s", path);
    }
    else
    {
        fprintf(f, "CU361 flash config\nlanguage=%d\nlevels=%g;%g;%g\n", g_language, g_high_level,
                g_alarm_level, g_dry_running_level);
        for (int i = 0; i < g_subject_count; i++)
        {
            fprintf(f, "subject=%d;%d;%s\n", g_subjects[i].id, g_subjects[i].quality, g_subjects[i].value);
        }
        fclose(f);
        snprintf(message, sizeof(message), "Configuration saved with success to %s", path);
    }
    queue_message(message);
    pthread_mutex_unlock(&g_lock);
}

void LoadFlashFilesFromFolder(const char *folder)
{
    char path[1200];
    char message[1300];
    char line[400];
    folder_file(path, sizeof(path), folder, "flash_block_config.bin");
    pthread_mutex_lock(&g_lock);
    FILE *f = fopen(path, "r");
    if (f == NULL || fgets(line, sizeof(line), f) == NULL || strncmp(line, "CU361 flash config", 18) != 0)
    {
        snprintf(message, sizeof(message), "Failed to load the configuration: %s is missing or not valid", path);
    }
    else
    {
        while (fgets(line, sizeof(line), f) != NULL)
        {
            line[strcspn(line, "\r\n")] = 0;
            int id;
            int quality;
            int offset = 0;
            if (sscanf(line, "language=%d", &id) == 1)
            {
                g_language = id;
            }
            else if (sscanf(line, "levels=%f;%f;%f", &g_high_level, &g_alarm_level, &g_dry_running_level) == 3)
            {
            }
            else if (sscanf(line, "subject=%d;%d;%n", &id, &quality, &offset) == 2 && offset > 0)
            {
                set_subject(id, line + offset);
                find_subject(id, 0)->quality = quality;
            }
        }
        control();
        snprintf(message, sizeof(message), "Configuration loaded with success from %s", path);
    }
    if (f != NULL)
    {
        fclose(f);
    }
    queue_message(message);
    pthread_mutex_unlock(&g_lock);
}
