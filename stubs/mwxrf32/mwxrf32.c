/* Stand-in for the RF card reader's native library mwxrf32.dll (the device can't be had here):
 * the functions that mwxrf32dll declares, over one in-memory Mifare-style card of 16 sectors,
 * each of four 16-byte blocks; block 3 of a sector is its trailer, whose first six bytes are
 * key A (FF FF FF FF FF FF on a new card). A block is read or written only after the key of
 * its sector has been checked. Value blocks hold a 32-bit value, its inverse and the value
 * again, as on the card. The Mono dllmap in DBUtility.exe.config maps mwxrf32.dll here. */
#include <stdint.h>
#include <string.h>

#define BLOCKS 64
static unsigned char card[BLOCKS][16];
static int formatted = 0, port_open = 0, requested = 0, auth_sector = -1;

static void format_card(void)
{
    int s;
    memset(card, 0, sizeof card);
    for (s = 0; s < BLOCKS / 4; s++) {
        memset(card[s * 4 + 3], 0xFF, 6);
        card[s * 4 + 3][6] = 0xFF; card[s * 4 + 3][7] = 0x07; card[s * 4 + 3][8] = 0x80; card[s * 4 + 3][9] = 0x69;
        memset(card[s * 4 + 3] + 10, 0xFF, 6);
    }
    card[0][0] = 0x12; card[0][1] = 0x34; card[0][2] = 0x56; card[0][3] = 0x78;
    formatted = 1;
}

static int can_use(int icdev, unsigned char adr)
{
    return port_open && icdev == 1 && requested && adr < BLOCKS && auth_sector == adr / 4;
}

short rf_init(unsigned char port, int64_t baud)
{
    (void)port; (void)baud;
    if (!formatted) format_card();
    port_open = 1; requested = 0; auth_sector = -1;
    return 1; /* the device handle */
}

short rf_exit(int icdev)
{
    if (!port_open || icdev != 1) return -1;
    port_open = 0; requested = 0; auth_sector = -1;
    return 0;
}

short rf_beep(int icdev, short msec)
{
    (void)msec;
    return port_open && icdev == 1 ? 0 : -1;
}

short rf_request(int icdev, unsigned char mode, unsigned char *atr)
{
    (void)mode;
    if (!port_open || icdev != 1) return -1;
    requested = 1; auth_sector = -1;
    if (atr) { atr[0] = 0x04; atr[1] = 0x00; }
    return 0;
}

short rf_authentication_key(int icdev, unsigned char mode, unsigned char adr, unsigned char *key)
{
    const unsigned char *trailer;
    if (!port_open || icdev != 1 || !requested || adr >= BLOCKS || !key) return -1;
    trailer = card[(adr / 4) * 4 + 3];
    if (memcmp(key, mode == 0 ? trailer : trailer + 10, 6) != 0) { auth_sector = -1; return 4; }
    auth_sector = adr / 4;
    return 0;
}

short rf_read(int icdev, unsigned char adr, unsigned char *data)
{
    if (!can_use(icdev, adr) || !data) return -1;
    memcpy(data, card[adr], 16);
    return 0;
}

short rf_write(int icdev, unsigned char adr, unsigned char *data)
{
    if (!can_use(icdev, adr) || !data || adr == 0) return -1;
    memcpy(card[adr], data, 16);
    return 0;
}

static void put_value(unsigned char adr, int32_t v)
{
    uint32_t u = (uint32_t)v, n = ~u;
    int i;
    for (i = 0; i < 4; i++) {
        card[adr][i] = card[adr][8 + i] = (unsigned char)(u >> (8 * i));
        card[adr][4 + i] = (unsigned char)(n >> (8 * i));
    }
    card[adr][12] = card[adr][14] = adr; card[adr][13] = card[adr][15] = (unsigned char)~adr;
}

static int get_value(unsigned char adr, int32_t *v)
{
    uint32_t a = 0, n = 0, b = 0;
    int i;
    for (i = 0; i < 4; i++) {
        a |= (uint32_t)card[adr][i] << (8 * i);
        n |= (uint32_t)card[adr][4 + i] << (8 * i);
        b |= (uint32_t)card[adr][8 + i] << (8 * i);
    }
    if (a != b || a != ~n) return -1; /* not a value block */
    *v = (int32_t)a;
    return 0;
}

short rf_initval(int icdev, unsigned char adr, int64_t val)
{
    if (!can_use(icdev, adr) || adr % 4 == 3 || adr == 0) return -1;
    put_value(adr, (int32_t)val);
    return 0;
}

short rf_readval(int icdev, unsigned char adr, int64_t *val)
{
    int32_t v;
    if (!can_use(icdev, adr) || !val || get_value(adr, &v) != 0) return -1;
    *val = v;
    return 0;
}

short rf_increment(int icdev, unsigned char adr, int64_t val)
{
    int32_t v;
    if (!can_use(icdev, adr) || get_value(adr, &v) != 0) return -1;
    put_value(adr, v + (int32_t)val);
    return 0;
}

short rf_decrement(int icdev, unsigned char adr, int64_t val)
{
    int32_t v;
    if (!can_use(icdev, adr) || get_value(adr, &v) != 0) return -1;
    put_value(adr, v - (int32_t)val);
    return 0;
}

/* hex_a: 2*len hex digits in hex -> len bytes in asc. a_hex: len bytes in asc -> 2*len hex digits. */
static int nibble(unsigned char c)
{
    if (c >= '0' && c <= '9') return c - '0';
    if (c >= 'a' && c <= 'f') return c - 'a' + 10;
    if (c >= 'A' && c <= 'F') return c - 'A' + 10;
    return -1;
}

short hex_a(unsigned char *hex, unsigned char *asc, uint64_t len)
{
    uint64_t i;
    if (!hex || !asc) return -1;
    for (i = 0; i < len; i++) {
        int h = nibble(hex[2 * i]), l = nibble(hex[2 * i + 1]);
        if (h < 0 || l < 0) return -1;
        asc[i] = (unsigned char)(h * 16 + l);
    }
    return 0;
}

short a_hex(unsigned char *asc, unsigned char *hex, uint64_t len)
{
    static const char digits[] = "0123456789ABCDEF";
    uint64_t i;
    if (!hex || !asc) return -1;
    for (i = 0; i < len; i++) {
        hex[2 * i] = (unsigned char)digits[asc[i] >> 4];
        hex[2 * i + 1] = (unsigned char)digits[asc[i] & 15];
    }
    return 0;
}
