/* Stand-in for a 3270 emulator's EHLLAPI DLL (pcshll32) and the host behind it: one session, A, whose
   24x80 presentation space holds a logon panel. Built as libpcshll32.so; answers with EHLLAPI's codes. */
#include <string.h>
#include <unistd.h>

#define SIZE 1920
#define PROTECTED 0x20

static char ps[SIZE + 1];
static unsigned char attr[SIZE + 1];
static int connected, cursor, updated;

static void put(int pos, const char *text)
{
    memcpy(ps + pos, text, strlen(text));
}

static void lay(void)
{
    memset(ps, ' ', sizeof ps);
    memset(attr, 0, sizeof attr);
    attr[1] = 0xE0;
    put(30, "EHLLAPI STAND-IN HOST");
    put(402, "USER ID ===>");
    attr[415] = 0xC0;
    attr[424] = 0xE0;
    cursor = 416;
}

static int next(int pos)
{
    return pos % SIZE + 1;
}

/* the attribute position that leads the field holding pos */
static int lead(int pos)
{
    while (!attr[pos])
    {
        pos = pos > 1 ? pos - 1 : SIZE;
    }
    return pos;
}

static int field_length(int lead)
{
    int n = 0;
    for (int p = next(lead); !attr[p]; p = next(p))
    {
        n++;
    }
    return n;
}

static int is_protected(int pos)
{
    return attr[pos] || (attr[lead(pos)] & PROTECTED);
}

static int find(const char *text, int n, int from, int to)
{
    for (int p = from; n > 0 && p + n - 1 <= to; p++)
    {
        if (!memcmp(ps + p, text, n))
        {
            return p;
        }
    }
    return 0;
}

static void enter(void)
{
    char id[9] = {0};
    memcpy(id, ps + 416, 8);
    for (int i = 7; i >= 0 && id[i] == ' '; i--)
    {
        id[i] = 0;
    }
    memset(ps + 1841, ' ', 80);
    put(1842, "WELCOME ");
    put(1850, id);
    cursor = 416;
    updated = 1;
}

static int send_keys(const char *keys, int n)
{
    for (int i = 0; i < n; i++)
    {
        char c = keys[i];
        if (c == '@' && ++i < n && keys[i] != '@')
        {
            if (keys[i] == 'E')
            {
                enter();
            }
            else if (keys[i] == 'T')
            {
                do
                {
                    cursor = next(cursor);
                } while (!attr[cursor] || (attr[cursor] & PROTECTED));
                cursor = next(cursor);
            }
            else
            {
                return 2;
            }
            continue;
        }
        if (is_protected(cursor))
        {
            return 5;
        }
        ps[cursor] = c;
        cursor = next(cursor);
    }
    return 0;
}

/* the functions that work on the presentation space of a connected session */
static int screen(int fn, char *data, int *length, int pos)
{
    int n = *length, field, start, size;
    if (fn >= 14 && fn != 24 && (pos < 1 || pos > SIZE))
    {
        return 7;
    }
    field = lead(fn >= 14 && fn != 24 ? pos : cursor);
    start = next(field);
    size = field_length(field);
    switch (fn)
    {
    case 3:
        return send_keys(data, n);
    case 5:
        memcpy(data, ps + 1, SIZE);
        data[SIZE] = 0;
        return 0;
    case 6:
        *length = find(data, n, 1, SIZE);
        return *length ? 0 : 24;
    case 7:
        *length = cursor;
        return 0;
    case 14:
        *length = attr[field];
        return 0;
    case 15:
        if (n < 1 || pos + n - 1 > SIZE)
        {
            return 2;
        }
        for (int p = pos; p < pos + n; p++)
        {
            if (is_protected(p))
            {
                return 5;
            }
        }
        memcpy(ps + pos, data, n);
        return 0;
    case 24:
        n = updated ? 22 : 0;
        updated = 0;
        return n;
    case 30:
        *length = find(data, n, start, start + size - 1 > SIZE ? SIZE : start + size - 1);
        return *length ? 0 : 24;
    case 31:
    case 32:
        if (data[0] != 'T')
        {
            return 2;
        }
        *length = fn == 31 ? start : size;
        return 0;
    case 33:
        if (attr[field] & PROTECTED)
        {
            return 5;
        }
        memcpy(ps + start, data, n < size ? n : size);
        return n > size ? 6 : 0;
    case 34:
        n = n < size ? n : size;
        memcpy(data, ps + start, n);
        if (n < *length)
        {
            data[n] = 0;
        }
        return 0;
    case 40:
        cursor = pos;
        return 0;
    }
    return 2;
}

int hllapi(int *fn, char *data, int *length, int *rc)
{
    static const int window[4] = {40, 30, 680, 510};
    switch (*fn)
    {
    case 1:
        *rc = data[0] == 'A' ? 0 : 1;
        if (!*rc)
        {
            connected = 1;
            lay();
        }
        break;
    case 2:
        *rc = connected ? 0 : 1;
        connected = 0;
        break;
    case 18:
        usleep(*length * 500000);
        *rc = 0;
        break;
    case 22:
        *rc = data[0] == 'A' || data[0] == '*' ? (*length < 20 ? 2 : 0) : 1;
        if (!*rc)
        {
            memset(data, 0, 20);
            memcpy(data, "ASESSIONAD", 10);
            data[11] = 24;
            data[13] = 80;
            data[15] = 37;
        }
        break;
    case 103:
        *rc = data[0] == 'A' ? 0 : 1;
        if (!*rc)
        {
            memcpy(data + 1, window, sizeof window);
        }
        break;
    case 3: case 5: case 6: case 7: case 14: case 15: case 24:
    case 30: case 31: case 32: case 33: case 34: case 40:
        *rc = connected ? screen(*fn, data, length, *rc) : 1;
        break;
    default:
        *rc = 0;
    }
    return *rc;
}
