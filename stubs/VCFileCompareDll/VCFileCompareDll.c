/* Stand-in for VCFileCompareDll.dll, a native DLL that cannot be had: the one function that CRC.cs calls.
   CheckFileCRC_VC(src, dst): paths in UTF-16; returns 1 when both files open and their CRC-32 are equal,
   0 when the CRC-32 differ, -1 when a file does not open. Built as libVCFileCompareDll.so beside the exe. */
#include <stdio.h>
#include <stdint.h>

/* UTF-16 path to UTF-8; '\' becomes '/' */
static void to_utf8(const uint16_t *src, char *dst, size_t size)
{
    size_t n = 0;
    for (; *src && n + 4 < size; src++) {
        uint32_t c = *src;
        if (c >= 0xD800 && c < 0xDC00 && src[1] >= 0xDC00 && src[1] < 0xE000)
            c = 0x10000 + ((c - 0xD800) << 10) + (*++src - 0xDC00);
        if (c == '\\')
            c = '/';
        if (c < 0x80) {
            dst[n++] = (char)c;
        } else if (c < 0x800) {
            dst[n++] = (char)(0xC0 | (c >> 6));
            dst[n++] = (char)(0x80 | (c & 0x3F));
        } else if (c < 0x10000) {
            dst[n++] = (char)(0xE0 | (c >> 12));
            dst[n++] = (char)(0x80 | ((c >> 6) & 0x3F));
            dst[n++] = (char)(0x80 | (c & 0x3F));
        } else {
            dst[n++] = (char)(0xF0 | (c >> 18));
            dst[n++] = (char)(0x80 | ((c >> 12) & 0x3F));
            dst[n++] = (char)(0x80 | ((c >> 6) & 0x3F));
            dst[n++] = (char)(0x80 | (c & 0x3F));
        }
    }
    dst[n] = 0;
}

/* CRC-32 (IEEE) of a file; 0 when it opens */
static int file_crc(const uint16_t *path, uint32_t *crc)
{
    char name[4096];
    unsigned char buffer[65536];
    size_t size;
    FILE *file;

    to_utf8(path, name, sizeof name);
    file = fopen(name, "rb");
    if (!file)
        return -1;
    *crc = 0xFFFFFFFFu;
    while ((size = fread(buffer, 1, sizeof buffer, file)) > 0) {
        for (size_t i = 0; i < size; i++) {
            *crc ^= buffer[i];
            for (int bit = 0; bit < 8; bit++)
                *crc = (*crc >> 1) ^ (0xEDB88320u & (0u - (*crc & 1u)));
        }
    }
    fclose(file);
    *crc ^= 0xFFFFFFFFu;
    return 0;
}

int CheckFileCRC_VC(const uint16_t *src, const uint16_t *dst)
{
    uint32_t src_crc, dst_crc;
    if (file_crc(src, &src_crc) != 0 || file_crc(dst, &dst_crc) != 0)
        return -1;
    return src_crc == dst_crc ? 1 : 0;
}
