/* Stand-in for a 3270 emulator's EHLLAPI DLL and its host: session A shows a logon panel. */
#include <string.h>
#include <unistd.h>

#define SIZE 1920
#define USER 416

static char ps[SIZE + 2];
static unsigned char attr[SIZE + 2]; /* a field's attribute at the position that leads it; 0x20 protects */
static int connected, cursor, updated;

/* the attribute position that leads the field holding pos */
static int lead(int pos)
{
    while (!attr[pos])
    {
        pos--;
    }
    return pos;
}

static int is_protected(int pos)
{
    return attr[pos] || attr[lead(pos)] & 0x20;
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

static int send_keys(const char *keys, int n)
{
    for (int i = 0; i < n; i++)
    {
        char key = keys[i];
        if (key == '@' && ++i < n && keys[i] == 'E')
        {
            /* the host answers on the last row */
            memcpy(ps + SIZE - 78, "WELCOME ", 8);
            memcpy(ps + SIZE - 70, ps + USER, 8);
            cursor = USER;
            updated = 1;
        }
        else if (key == '@' && keys[i] == 'T')
        {
            /* the panel's only unprotected field */
            cursor = USER;
        }
        else if (key == '@' && keys[i] != '@')
        {
            return 2;
        }
        else if (cursor > SIZE || is_protected(cursor))
        {
            return 5;
        }
        else
        {
            ps[cursor++] = key;
        }
    }
    return 0;
}

static int screen(int fn, char *data, int *length, int pos)
{
    int n = *length, at = fn >= 14 && fn != 24, field, start, size = 0;
    if (at && (pos < 1 || pos > SIZE))
    {
        return 7;
    }
    field = lead(at ? pos : cursor);
    start = field + 1;
    while (start + size <= SIZE && !attr[start + size])
    {
        size++;
    }
    switch (fn)
    {
    case 3:
        return send_keys(data, n);
    case 5:
        memcpy(data, ps + 1, SIZE + 1);
        break;
    case 6:
    case 30:
        *length = fn == 6 ? find(data, n, 1, SIZE) : find(data, n, start, start + size - 1);
        return *length ? 0 : 24;
    case 7:
        *length = cursor;
        break;
    case 14:
        *length = attr[field];
        break;
    case 15:
        for (int p = pos; p < pos + n; p++)
        {
            if (p > SIZE || is_protected(p))
            {
                return 5;
            }
        }
        memcpy(ps + pos, data, n);
        break;
    case 24:
        n = updated ? 22 : 0;
        updated = 0;
        return n;
    case 31:
    case 32:
        *length = fn == 31 ? start : size;
        return data[0] == 'T' ? 0 : 2;
    case 33:
        if (attr[field] & 0x20)
        {
            return 5;
        }
        memcpy(ps + start, data, n < size ? n : size);
        return n > size ? 6 : 0;
    case 34:
        memcpy(data, ps + start, n < size ? n : size);
        data[n < size ? n : size] = 0;
        break;
    case 40:
        cursor = pos;
    }
    return 0;
}

int hllapi(int *fn, char *data, int *length, int *rc)
{
    static const int window[4] = {40, 30, 680, 510};
    int session = data[0] == 'A';
    switch (*fn)
    {
    case 1:
        *rc = !session;
        if (session)
        {
            connected = 1;
            cursor = USER;
            memset(ps, ' ', SIZE + 1);
            memset(attr, 0, sizeof attr);
            memcpy(ps + 30, "EHLLAPI STAND-IN HOST", 21);
            memcpy(ps + 402, "USER ID ===>", 12);
            attr[1] = attr[USER + 8] = 0xE0;
            attr[USER - 1] = 0xC0;
        }
        break;
    case 2:
        *rc = !connected;
        connected = 0;
        break;
    case 18:
        usleep(*length * 500000);
        *rc = 0;
        break;
    case 22:
        *rc = !session && data[0] != '*';
        memcpy(data, "ASESSIONAD\0\30\0\120\0\45\0\0\0", *rc ? 0 : 20);
        break;
    case 103:
        *rc = !session;
        memcpy(data + 1, window, *rc ? 0 : sizeof window);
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
