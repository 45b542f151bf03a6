/*
 * Stands in for the native TGCP connection library that src/TGCPInterface.cs imports with
 * DllImport("TGCP"): the client end of the game's connection to its server. Plain C over POSIX
 * TCP sockets, with only the functions the game calls (see NetMgr.cs and PlatformMgr.cs).
 *
 * One connection per process. TGCP_Create/TGCP_Init make it usable; SetAppid/SetOpenid/SetToken
 * keep the login's values; TGCP_StartConnection takes the URL NetMgr builds,
 * "tcp://host:port?reuse=1", and connects within the given milliseconds.
 * Framing (this replacement's own): each message is a 4-byte big-endian body length, then the
 * body. TGCP_Send sends one message; TGCP_Recv hands back one whole message, or a non-zero code
 * when none has arrived yet (it never blocks). Returns: 0 on success, else a TGCP_ERR_ value;
 * -1, -2 and -3 are the ones the game's TGCP_ERROR names.
 */
#include <errno.h>
#include <fcntl.h>
#include <netdb.h>
#include <netinet/in.h>
#include <netinet/tcp.h>
#include <poll.h>
#include <pthread.h>
#include <stdlib.h>
#include <string.h>
#include <sys/socket.h>
#include <unistd.h>

enum {
    TGCP_ERR_NONE = 0,
    TGCP_ERR_SEND_FAILTURE = -1,        /* the connection failed while sending */
    TGCP_ERR_SEND_UNCOMPLETED = -2,     /* part of the message waits for TGCP_Flush */
    TGCP_ERR_PEER_STOPPED_SESSION = -3, /* the server closed the connection */
    TGCP_ERR_AGAIN = -4,                /* no whole message has arrived yet */
    TGCP_ERR_NOT_CONNECTED = -5,
    TGCP_ERR_INVALID_ARGUMENT = -6,
    TGCP_ERR_NOT_INITED = -7,
    TGCP_ERR_CONNECT_FAILED = -8,
    TGCP_ERR_TIMEOUT = -9,
    TGCP_ERR_SHORT_BUF = -10,           /* the message is longer than the caller's buffer */
    TGCP_ERR_NETWORK = -11
};

#define MAX_MSG_LEN (16 * 1024 * 1024)

struct buf { unsigned char *data; size_t len, cap; };

static pthread_mutex_t g_lock = PTHREAD_MUTEX_INITIALIZER;
static int g_created, g_inited;
static char g_appid[256], g_openid[256], g_token[1024];
static int g_openid_type;
static int g_fd = -1;
static struct buf g_in, g_out;

static int buf_add(struct buf *b, const unsigned char *p, size_t n)
{
    if (b->len + n > b->cap) {
        size_t cap = b->cap ? b->cap : 4096;
        while (cap < b->len + n) cap *= 2;
        unsigned char *d = realloc(b->data, cap);
        if (!d) return -1;
        b->data = d;
        b->cap = cap;
    }
    memcpy(b->data + b->len, p, n);
    b->len += n;
    return 0;
}

static void buf_drop(struct buf *b, size_t n)
{
    memmove(b->data, b->data + n, b->len - n);
    b->len -= n;
}

static void close_locked(void)
{
    if (g_fd >= 0) close(g_fd);
    g_fd = -1;
    g_in.len = g_out.len = 0;
}

static int store(char *dst, size_t cap, const char *src, int len)
{
    if (!src || len < 0 || (size_t)len >= cap) return TGCP_ERR_INVALID_ARGUMENT;
    pthread_mutex_lock(&g_lock);
    memcpy(dst, src, (size_t)len);
    dst[len] = 0;
    pthread_mutex_unlock(&g_lock);
    return 0;
}

int TGCP_Create(void)
{
    pthread_mutex_lock(&g_lock);
    g_created = 1;
    pthread_mutex_unlock(&g_lock);
    return 0;
}

int TGCP_Init(int driverNumber, int adapterNumber, int adapterProcessorNumber, int logLevel,
              int logForceFlushType, int flags)
{
    int ret = 0;
    pthread_mutex_lock(&g_lock);
    if (g_created) g_inited = 1;
    else ret = TGCP_ERR_NOT_INITED;
    pthread_mutex_unlock(&g_lock);
    return ret;
}

int TGCP_Fini(void)
{
    pthread_mutex_lock(&g_lock);
    close_locked();
    g_inited = 0;
    pthread_mutex_unlock(&g_lock);
    return 0;
}

int TGCP_Destory(void)
{
    TGCP_Fini();
    pthread_mutex_lock(&g_lock);
    g_created = 0;
    free(g_in.data);
    free(g_out.data);
    memset(&g_in, 0, sizeof g_in);
    memset(&g_out, 0, sizeof g_out);
    pthread_mutex_unlock(&g_lock);
    return 0;
}

int TGCP_SetAppid(const char *appid, int appidLen) { return store(g_appid, sizeof g_appid, appid, appidLen); }
int TGCP_SetToken(const char *value, int valueLen) { return store(g_token, sizeof g_token, value, valueLen); }

int TGCP_SetOpenid(const char *openid, int openidLen, int openidType)
{
    g_openid_type = openidType;
    return store(g_openid, sizeof g_openid, openid, openidLen);
}

/* url: tcp://host:port[?options]; timeout in milliseconds */
int TGCP_StartConnection(const char *url, int timeout)
{
    char host[256], port[16];
    const char *h, *colon, *end;
    struct addrinfo hints, *res, *ai;
    int fd = -1, ret = TGCP_ERR_CONNECT_FAILED;

    if (!url || strncmp(url, "tcp://", 6) != 0) return TGCP_ERR_INVALID_ARGUMENT;
    h = url + 6;
    end = h + strcspn(h, "?/");
    colon = h;
    for (const char *p = h; p < end; p++) if (*p == ':') colon = p;
    if (colon == h || colon + 1 >= end || (size_t)(colon - h) >= sizeof host
        || (size_t)(end - colon - 1) >= sizeof port) return TGCP_ERR_INVALID_ARGUMENT;
    memcpy(host, h, (size_t)(colon - h));
    host[colon - h] = 0;
    memcpy(port, colon + 1, (size_t)(end - colon - 1));
    port[end - colon - 1] = 0;

    pthread_mutex_lock(&g_lock);
    int inited = g_inited;
    close_locked();
    pthread_mutex_unlock(&g_lock);
    if (!inited) return TGCP_ERR_NOT_INITED;

    memset(&hints, 0, sizeof hints);
    hints.ai_family = AF_UNSPEC;
    hints.ai_socktype = SOCK_STREAM;
    if (getaddrinfo(host, port, &hints, &res) != 0) return TGCP_ERR_CONNECT_FAILED;
    for (ai = res; ai; ai = ai->ai_next) {
        fd = socket(ai->ai_family, ai->ai_socktype, ai->ai_protocol);
        if (fd < 0) continue;
        fcntl(fd, F_SETFL, fcntl(fd, F_GETFL) | O_NONBLOCK);
        if (connect(fd, ai->ai_addr, ai->ai_addrlen) == 0) { ret = 0; break; }
        if (errno == EINPROGRESS) {
            struct pollfd pfd = { fd, POLLOUT, 0 };
            int n = poll(&pfd, 1, timeout > 0 ? timeout : -1);
            int err = 0;
            socklen_t el = sizeof err;
            if (n > 0 && getsockopt(fd, SOL_SOCKET, SO_ERROR, &err, &el) == 0 && err == 0) { ret = 0; break; }
            ret = n == 0 ? TGCP_ERR_TIMEOUT : TGCP_ERR_CONNECT_FAILED;
        }
        close(fd);
        fd = -1;
    }
    freeaddrinfo(res);
    if (ret != 0) return ret;

    int one = 1;
    setsockopt(fd, IPPROTO_TCP, TCP_NODELAY, &one, sizeof one);
    pthread_mutex_lock(&g_lock);
    close_locked();
    g_fd = fd;
    pthread_mutex_unlock(&g_lock);
    return 0;
}

int TGCP_CloseConnection(void)
{
    pthread_mutex_lock(&g_lock);
    close_locked();
    pthread_mutex_unlock(&g_lock);
    return 0;
}

/* writes what waits in the output buffer without blocking; call with the lock held */
static int flush_locked(void)
{
    while (g_out.len > 0) {
        ssize_t n = send(g_fd, g_out.data, g_out.len, MSG_NOSIGNAL);
        if (n < 0 && (errno == EAGAIN || errno == EWOULDBLOCK)) return TGCP_ERR_SEND_UNCOMPLETED;
        if (n < 0 && errno == EINTR) continue;
        if (n <= 0) return TGCP_ERR_SEND_FAILTURE;
        buf_drop(&g_out, (size_t)n);
    }
    return 0;
}

int TGCP_Flush(void)
{
    int ret;
    pthread_mutex_lock(&g_lock);
    ret = g_fd < 0 ? TGCP_ERR_NOT_CONNECTED : flush_locked();
    pthread_mutex_unlock(&g_lock);
    return ret;
}

int TGCP_Send(const unsigned char *buf, int bufLen, int flags)
{
    unsigned char head[4];
    int ret;
    if (!buf || bufLen < 0 || bufLen > MAX_MSG_LEN) return TGCP_ERR_INVALID_ARGUMENT;
    head[0] = (unsigned char)(bufLen >> 24);
    head[1] = (unsigned char)(bufLen >> 16);
    head[2] = (unsigned char)(bufLen >> 8);
    head[3] = (unsigned char)bufLen;
    pthread_mutex_lock(&g_lock);
    if (g_fd < 0) ret = TGCP_ERR_SEND_FAILTURE;
    else if (buf_add(&g_out, head, 4) || buf_add(&g_out, buf, (size_t)bufLen)) ret = TGCP_ERR_SEND_FAILTURE;
    else ret = flush_locked();
    pthread_mutex_unlock(&g_lock);
    return ret;
}

/* outLen: the buffer's size in, the message's length out */
int TGCP_Recv(unsigned char *buf, int *outLen, int flags)
{
    unsigned char chunk[65536];
    int ret = TGCP_ERR_AGAIN, closed = 0;
    if (!buf || !outLen || *outLen < 0) return TGCP_ERR_INVALID_ARGUMENT;
    pthread_mutex_lock(&g_lock);
    if (g_fd < 0) {
        pthread_mutex_unlock(&g_lock);
        return TGCP_ERR_NOT_CONNECTED;
    }
    for (;;) {
        ssize_t n = recv(g_fd, chunk, sizeof chunk, 0);
        if (n > 0) {
            if (buf_add(&g_in, chunk, (size_t)n)) { ret = TGCP_ERR_NETWORK; break; }
            continue;
        }
        if (n < 0 && errno == EINTR) continue;
        if (n < 0 && (errno == EAGAIN || errno == EWOULDBLOCK)) break;
        closed = 1; /* by the peer, or reset */
        break;
    }
    if (ret == TGCP_ERR_AGAIN && g_in.len >= 4) {
        size_t len = ((size_t)g_in.data[0] << 24) | ((size_t)g_in.data[1] << 16)
                   | ((size_t)g_in.data[2] << 8) | g_in.data[3];
        if (len > MAX_MSG_LEN) ret = TGCP_ERR_PEER_STOPPED_SESSION;
        else if (g_in.len >= 4 + len) {
            if (len > (size_t)*outLen) ret = TGCP_ERR_SHORT_BUF;
            else {
                memcpy(buf, g_in.data + 4, len);
                *outLen = (int)len;
                buf_drop(&g_in, 4 + len);
                ret = 0;
            }
        }
    }
    /* what arrived before the peer closed is handed out first; then the close, once */
    if (ret == TGCP_ERR_AGAIN && closed) ret = TGCP_ERR_PEER_STOPPED_SESSION;
    if (ret == TGCP_ERR_PEER_STOPPED_SESSION || ret == TGCP_ERR_NETWORK) close_locked();
    pthread_mutex_unlock(&g_lock);
    return ret;
}
