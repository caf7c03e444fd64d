/*
 * Stand-in for the PROFIBUS board, its firmware and its driver library (the PAPI), which
 * cannot be had here. It is not a simulator of a board: per board it keeps the init state,
 * the data areas, a queue of confirmations and indications, a DP master and a DP slave, and
 * answers each request the programs send with what it computes from that request and from a
 * plain text description of its bus (bus.txt beside this file, or the file PAPI_STUB_BUS names).
 *
 * Service data travels as the wrapper lays out its C_ records: fields in declared order,
 * values in host order, length and ident fields of the bus in bus (big-endian) order.
 */
#include <errno.h>
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>

#define BOARDS          8
#define AREAS           256
#define AREA_SIZE       4096
#define IO_IMAGE        0x80
#define FW_VERSION      0xF1
#define MAX_DATA        1024
#define QUEUE_SIZE      256
#define SLAVES          127
#define MAX_SLAVE_PARA  512
#define MAX_RECORD      240
#define RECORDS         64
#define FRAME_MEMORY    1536

/* InterfaceErrorCode */
#define E_INVALID_DATA_SIZE     0x0F
#define E_SERVICE_NOT_SUPPORTED 0x18
#define E_STATE_CONFLICT        0x1B
#define E_NOT_INITIALIZED       0x21
#define E_NO_DEVICE             0x22

/* LayerIdentifier, ServicePrimitive, ServiceResult */
#define LAYER_FMB 5
#define LAYER_DPS 9
#define LAYER_DP  11
#define CON 1
#define IND 2
#define POS 0
#define NEG 1

/* FMBService, DPSService, DPService */
#define FMB_EXIT              0x15
#define FMB_SET_BUSPARAMETER  0x16
#define FMB_READ_BUSPARAMETER 0x18
#define FMB_SET_CONFIGURATION 0x1B
#define DPS_INIT_SLAVE        0x01
#define DPS_GET_STATUS        0x31
#define DP_GET_CFG            0x02
#define DP_SLAVE_DIAG         0x03
#define DP_C2_INITIATE        0x40
#define DP_C2_ABORT           0x41
#define DP_C2_READ            0x42
#define DP_C2_WRITE           0x43
#define DP_INIT_MASTER        0xC1
#define DP_ACT_PARAM_LOC      0xC2
#define DP_EXIT_MASTER        0xC4
#define DP_DOWNLOAD_LOC       0xE1
#define DP_START_SEQ_LOC      0xE3
#define DP_END_SEQ_LOC        0xE4
#define DP_GET_SLAVE_DIAG     0xE5
#define DP_GET_SLAVE_PARAM    0xE8
#define DP_SET_BUSPARAMETER   0xE9

/* DPServiceResult, DPOPMode, DPSStatus */
#define DP_OK          0x00
#define DP_LS          0x10
#define DP_NA          0x11
#define DP_NO          0x13
#define DP_LR          0x14
#define DP_IP          0xC7
#define DP_SE          0xC9
#define DP_NE          0xCA
#define DP_NC          0xCC
#define DP_WRONG_SLAVE_PARA_LEN 0x0A00
#define MODE_OFFLINE   0
#define MODE_STOP      64
#define MODE_CLEAR     128
#define DPS_DATA_EXCHANGE 0x02
#define DPS_IDLE          0xFF
#define DPS_NOT_ENOUGH_FRAME_MEMORY 0x0900

struct message
{
    uint8_t header[8];
    uint16_t length;
    uint8_t data[MAX_DATA];
};

struct bus_slave
{
    int present;
    uint16_t ident;
    int cfg_len;
    uint8_t cfg[244];
};

struct record
{
    int used;
    uint8_t slave, slot, index, length;
    uint8_t data[MAX_RECORD];
};

struct board
{
    int initialised;
    unsigned read_timeout;
    struct message queue[QUEUE_SIZE];
    int head, count;
    uint8_t areas[AREAS][AREA_SIZE];
    /* FMB */
    int fmb_configured;
    uint8_t bus_param[20];
    /* DP master */
    int master_initialised;
    uint8_t master_add, mode;
    struct bus_slave bus[SLAVES];
    int seq_area, seq_len;
    uint8_t seq_buf[MAX_SLAVE_PARA];
    int downloaded[SLAVES];
    uint8_t n_in[SLAVES], n_out[SLAVES], sl_flag[SLAVES], slave_type[SLAVES], ident[SLAVES][2];
    uint16_t off_in[SLAVES], off_out[SLAVES], next_in, next_out;
    int diag[SLAVES], diag_count;
    int connected[SLAVES];
    struct record records[RECORDS];
    /* DP slave */
    int slave_initialised;
    uint8_t slave_add, slave_in, slave_out;
    uint16_t slave_ident;
    uint8_t inputs[244];
};

static struct board boards[BOARDS];
static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static pthread_cond_t arrived = PTHREAD_COND_INITIALIZER;

static uint16_t le16(const uint8_t *p) { return (uint16_t)(p[0] | p[1] << 8); }
static uint16_t be16(const uint8_t *p) { return (uint16_t)(p[0] << 8 | p[1]); }
static void put_le16(uint8_t *p, unsigned v) { p[0] = (uint8_t)v; p[1] = (uint8_t)(v >> 8); }
static void put_be16(uint8_t *p, unsigned v) { p[0] = (uint8_t)(v >> 8); p[1] = (uint8_t)v; }

/* Queues a confirmation or indication answering the request whose header is given. */
static void post(struct board *b, const uint8_t *req, uint8_t service, uint8_t primitive,
                 int result, const uint8_t *data, uint16_t length)
{
    struct message *m;
    if (b->count == QUEUE_SIZE)
        return;
    m = &b->queue[(b->head + b->count++) % QUEUE_SIZE];
    memcpy(m->header, req, 8);
    m->header[3] = service;
    m->header[4] = primitive;
    put_le16(m->header + 6, (unsigned)result);
    m->length = length;
    if (length)
        memcpy(m->data, data, length);
    pthread_cond_broadcast(&arrived);
}

/* A confirmation that carries only its status word. */
static void post_status(struct board *b, const uint8_t *req, int result, unsigned status)
{
    uint8_t data[2];
    put_le16(data, status);
    post(b, req, req[3], CON, result, data, 2);
}

/* Input and output bytes of a slave, read from its cfg bytes as DpConvertCfgToLength does. */
static int unit_len(uint8_t b, uint8_t mask) { return ((b & mask) + 1) * ((b & 0x40) ? 2 : 1); }

static void cfg_lengths(const uint8_t *cfg, int n, int *in, int *out)
{
    int i = 0;
    *in = *out = 0;
    while (i < n)
    {
        uint8_t id = cfg[i];
        if (id & 0x30)
        {
            if (id & 0x10) *in += unit_len(id, 0x0F);
            if (id & 0x20) *out += unit_len(id, 0x0F);
            i++;
        }
        else
        {
            int extra = ((id & 0x0F) == 0x0F) ? 0 : (id & 0x0F);
            int pos = i + 1;
            if ((id & 0x80) && pos < n) *out += unit_len(cfg[pos++], 0x3F);
            if ((id & 0x40) && pos < n) *in += unit_len(cfg[pos++], 0x3F);
            i = pos + extra;
        }
    }
}

static void load_bus(struct board *b)
{
    const char *path = getenv("PAPI_STUB_BUS");
    char line[512];
    FILE *f = fopen(path ? path : PAPI_STUB_DIR "/bus.txt", "r");
    if (!f)
        return;
    while (fgets(line, sizeof line, f))
    {
        char *p = line, *end;
        long addr = strtol(p, &end, 0), value;
        struct bus_slave *s;
        if (end == p || addr < 0 || addr >= SLAVES)
            continue;
        s = &b->bus[addr];
        s->ident = (uint16_t)strtol(end, &p, 0);
        s->cfg_len = 0;
        while (s->cfg_len < 244 && (value = strtol(p, &end, 0), end != p))
        {
            s->cfg[s->cfg_len++] = (uint8_t)value;
            p = end;
        }
        s->present = 1;
    }
    fclose(f);
}

/* In CLEAR and OPERATE each slave on the bus hands the outputs the master wrote back as its inputs. */
static void exchange_data(struct board *b)
{
    int s;
    if (b->mode < MODE_CLEAR)
        return;
    for (s = 0; s < SLAVES; s++)
        if (b->downloaded[s] && b->bus[s].present)
            memcpy(b->areas[IO_IMAGE] + b->off_in[s], b->areas[IO_IMAGE] + b->off_out[s],
                   b->n_in[s] < b->n_out[s] ? b->n_in[s] : b->n_out[s]);
}

static void reset_master(struct board *b)
{
    b->mode = MODE_OFFLINE;
    b->seq_area = -1;
    b->next_in = 0;
    b->next_out = AREA_SIZE / 2;
    b->diag_count = 0;
    memset(b->downloaded, 0, sizeof b->downloaded);
    memset(b->connected, 0, sizeof b->connected);
}

/* C_DP_GET_SLAVE_DIAG_CON with the next diagnosis entry: a downloaded slave missing from the bus. */
static void post_slave_diag(struct board *b, const uint8_t *req, uint8_t primitive)
{
    uint8_t data[14] = { 0 };
    int slave = b->diag[0];
    memmove(b->diag, b->diag + 1, (size_t)--b->diag_count * sizeof b->diag[0]);
    data[2] = (uint8_t)slave;
    put_le16(data + 4, (unsigned)b->diag_count);
    put_le16(data + 6, 6);
    data[8] = 0x01;             /* station non-existent */
    data[11] = 0xFF;            /* no master */
    memcpy(data + 12, b->ident[slave], 2);
    post(b, req, DP_GET_SLAVE_DIAG, primitive, POS, data, sizeof data);
}

static struct record *find_record(struct board *b, const uint8_t *key, int create)
{
    int i;
    struct record *free_record = NULL;
    for (i = 0; i < RECORDS; i++)
    {
        struct record *r = &b->records[i];
        if (r->used && r->slave == key[0] && r->slot == key[1] && r->index == key[2])
            return r;
        if (!r->used && !free_record)
            free_record = r;
    }
    if (create && free_record)
    {
        memset(free_record, 0, sizeof *free_record);
        free_record->used = 1;
        memcpy(&free_record->slave, key, 3);
    }
    return create ? free_record : NULL;
}

/* C_DP_ERROR_CON of a negative class 2 confirmation. */
static void post_error(struct board *b, const uint8_t *req, unsigned status)
{
    uint8_t data[6] = { 0 };
    put_le16(data, status);
    data[2] = req[8];
    post(b, req, req[3], CON, NEG, data, sizeof data);
}

static int fmb_service(struct board *b, const uint8_t *h, const uint8_t *d, uint16_t len)
{
    uint8_t data[64] = { 0 };
    switch (h[3])
    {
    case FMB_SET_CONFIGURATION:
        b->fmb_configured = 1;
        post(b, h, h[3], CON, POS, NULL, 0);
        return 0;
    case FMB_EXIT:
        b->fmb_configured = 0;
        post(b, h, h[3], CON, POS, NULL, 0);
        return 0;
    case FMB_SET_BUSPARAMETER:
    case FMB_READ_BUSPARAMETER:
        if (h[3] == FMB_SET_BUSPARAMETER && len < sizeof b->bus_param)
            return E_INVALID_DATA_SIZE;
        if (!b->fmb_configured)
        {
            /* C_ERROR: class EFmbOther, detail ObjStateConflict */
            put_le16(data, 0x0700);
            put_le16(data + 2, 0x0301);
            post(b, h, h[3], CON, NEG, data, 4);
            return 0;
        }
        if (h[3] == FMB_SET_BUSPARAMETER)
        {
            memcpy(b->bus_param, d, sizeof b->bus_param);
            post(b, h, h[3], CON, POS, NULL, 0);
            return 0;
        }
        memcpy(data, b->bus_param, sizeof b->bus_param);
        strcpy((char *)data + 22, "FM2");
        post(b, h, h[3], CON, POS, data, 26);
        return 0;
    }
    return E_SERVICE_NOT_SUPPORTED;
}

static int dps_service(struct board *b, const uint8_t *h, const uint8_t *d, uint16_t len)
{
    uint8_t data[34] = { 0 };
    int in, out, need;
    switch (h[3])
    {
    case DPS_INIT_SLAVE:
        if (len < 24 || len < 24 + d[22])
            return E_INVALID_DATA_SIZE;
        cfg_lengths(d + 24, d[22], &in, &out);
        /* three buffers each for inputs and outputs, two for cfg and diagnosis, one for prm and address data */
        need = 3 * (d[8] + d[9]) + 2 * d[10] + d[11] + 7 + 2 * (d[12] + 6) + d[13] + 4;
        b->slave_initialised = need <= FRAME_MEMORY;
        b->slave_add = d[0];
        b->slave_ident = le16(d + 14);
        b->slave_in = (uint8_t)in;
        b->slave_out = (uint8_t)out;
        memset(b->inputs, 0, sizeof b->inputs);
        put_le16(data, b->slave_initialised ? 0 : DPS_NOT_ENOUGH_FRAME_MEMORY);
        put_le16(data + 2, (unsigned)(FRAME_MEMORY - need));
        post(b, h, h[3], CON, b->slave_initialised ? POS : NEG, data, 4);
        return 0;
    case DPS_GET_STATUS:
        data[2] = b->slave_initialised ? DPS_DATA_EXCHANGE : DPS_IDLE;
        if (b->slave_initialised)
        {
            put_le16(data + 4, b->slave_ident);
            data[6] = b->slave_in;
            data[7] = b->slave_out;
            data[8] = b->slave_add;
        }
        post(b, h, h[3], CON, POS, data, sizeof data);
        return 0;
    }
    return E_SERVICE_NOT_SUPPORTED;
}

static int dp_service(struct board *b, const uint8_t *h, const uint8_t *d, uint16_t len)
{
    uint8_t data[MAX_DATA] = { 0 };
    uint8_t req[9];
    int s, in, out;
    struct record *r;

    /* the request header followed by the request's first byte, as post_error reads it */
    memcpy(req, h, 8);
    req[8] = len ? d[0] : 0;
    if (h[3] == DP_INIT_MASTER)
    {
        reset_master(b);
        b->master_initialised = 1;
        b->master_add = req[8];
        post_status(b, h, POS, DP_OK);
        return 0;
    }
    if (!b->master_initialised)
    {
        if (h[3] == DP_C2_INITIATE || h[3] == DP_C2_READ || h[3] == DP_C2_WRITE)
            post_error(b, req, DP_NO);
        else
            post_status(b, h, NEG, DP_NO);
        return 0;
    }
    if (len < 2 && h[3] != DP_EXIT_MASTER && h[3] != DP_GET_SLAVE_DIAG)
        return E_INVALID_DATA_SIZE;
    s = d[0] < SLAVES ? d[0] : SLAVES - 1;
    switch (h[3])
    {
    case DP_EXIT_MASTER:
        reset_master(b);
        b->master_initialised = 0;
        post_status(b, h, POS, DP_OK);
        return 0;
    case DP_ACT_PARAM_LOC:
        if (d[1] != 0x80)
        {
            post_status(b, h, NEG, DP_IP);
            return 0;
        }
        in = b->mode;
        b->mode = d[2];
        post_status(b, h, POS, DP_OK);
        if (in == MODE_STOP && b->mode >= MODE_CLEAR)
        {
            for (s = 0; s < SLAVES; s++)
                if (b->downloaded[s] && !b->bus[s].present)
                    b->diag[b->diag_count++] = s;
            if (b->diag_count)
                post_slave_diag(b, h, IND);
        }
        return 0;
    case DP_SLAVE_DIAG:
        data[2] = d[0];
        put_le16(data + 4, 6);
        data[9] = 0xFF;
        if (d[0] == b->master_add)
            put_le16(data, DP_LS);
        else if (b->bus[s].present)
        {
            data[7] = 0x04;
            put_be16(data + 10, b->bus[s].ident);
        }
        else
        {
            put_le16(data, DP_NA);
            data[6] = 0x01;
        }
        post(b, h, h[3], CON, le16(data) == DP_NA ? NEG : POS, data, 12);
        return 0;
    case DP_GET_CFG:
        data[2] = d[0];
        put_be16(data + 4, 2 + (b->bus[s].present ? b->bus[s].cfg_len : 0));
        if (!b->bus[s].present)
        {
            put_le16(data, DP_NA);
            post(b, h, h[3], CON, NEG, data, 6);
            return 0;
        }
        memcpy(data + 6, b->bus[s].cfg, (size_t)b->bus[s].cfg_len);
        post(b, h, h[3], CON, POS, data, (uint16_t)(6 + b->bus[s].cfg_len));
        return 0;
    case DP_SET_BUSPARAMETER:
        post_status(b, h, POS, DP_OK);
        return 0;
    case DP_START_SEQ_LOC:
        if (d[1] >= SLAVES - 1)
        {
            post_status(b, h, NEG, DP_IP);
            return 0;
        }
        b->seq_area = d[1];
        b->seq_len = 0;
        memset(b->seq_buf, 0, sizeof b->seq_buf);
        data[2] = MAX_RECORD;
        post(b, h, h[3], CON, POS, data, 4);
        return 0;
    case DP_DOWNLOAD_LOC:
        if (len < 6 || len < 6 + le16(d))
            return E_INVALID_DATA_SIZE;
        if (b->seq_area != d[3] || le16(d + 4) + le16(d) > MAX_SLAVE_PARA)
        {
            post_status(b, h, NEG, DP_SE);
            return 0;
        }
        memcpy(b->seq_buf + le16(d + 4), d + 6, le16(d));
        if (le16(d + 4) + le16(d) > b->seq_len)
            b->seq_len = le16(d + 4) + le16(d);
        post_status(b, h, POS, DP_OK);
        return 0;
    case DP_END_SEQ_LOC:
    {
        const uint8_t *set = b->seq_buf;
        int prm = be16(set + 16), cfg = 16 + prm < b->seq_len - 1 ? be16(set + 16 + prm) : 0;
        if (b->seq_area < 0)
        {
            post_status(b, h, NEG, DP_SE);
            return 0;
        }
        s = b->seq_area;
        b->seq_area = -1;
        if (be16(set) != b->seq_len || prm < 9 || cfg < 2 || 16 + prm + cfg > b->seq_len)
        {
            post_status(b, h, NEG, DP_WRONG_SLAVE_PARA_LEN);
            return 0;
        }
        cfg_lengths(set + 16 + prm + 2, cfg - 2, &in, &out);
        if (!b->downloaded[s])
        {
            b->off_in[s] = b->next_in;
            b->off_out[s] = b->next_out;
            b->next_in += (uint16_t)in;
            b->next_out += (uint16_t)out;
        }
        b->downloaded[s] = 1;
        b->n_in[s] = (uint8_t)in;
        b->n_out[s] = (uint8_t)out;
        b->sl_flag[s] = set[2];
        b->slave_type[s] = set[3];
        memcpy(b->ident[s], set + 16 + 6, 2);
        post_status(b, h, POS, DP_OK);
        return 0;
    }
    case DP_GET_SLAVE_PARAM:
        s = d[1] < SLAVES ? d[1] : SLAVES - 1;
        if (d[0] != 6 || !b->downloaded[s])
        {
            post_status(b, h, NEG, d[0] != 6 ? DP_IP : DP_NE);
            return 0;
        }
        put_le16(data + 2, 10);
        put_le16(data + 4, (unsigned)b->diag_count);
        put_le16(data + 6, b->off_in[s]);
        put_le16(data + 8, b->off_out[s]);
        data[10] = b->n_in[s];
        data[11] = b->n_out[s];
        data[12] = b->sl_flag[s];
        data[13] = b->slave_type[s];
        post(b, h, h[3], CON, POS, data, 14);
        return 0;
    case DP_GET_SLAVE_DIAG:
        if (b->diag_count)
            post_slave_diag(b, h, CON);
        else
            post_status(b, h, NEG, DP_NO);
        return 0;
    case DP_C2_INITIATE:
        if (len < 16)
            return E_INVALID_DATA_SIZE;
        if (!b->bus[s].present)
        {
            post_error(b, req, DP_NA);
            return 0;
        }
        b->connected[s] = 1;
        data[2] = d[0];
        data[3] = MAX_RECORD;   /* max data unit */
        data[4] = 0x01;         /* features supported: DPV1 read and write */
        memcpy(data + 10, d + 12, 4);
        post(b, h, h[3], CON, POS, data, 14);
        return 0;
    case DP_C2_READ:
    case DP_C2_WRITE:
        if (len < 4 || d[3] > MAX_RECORD || (h[3] == DP_C2_WRITE && len < 4 + d[3]))
            return E_INVALID_DATA_SIZE;
        if (!b->connected[s])
        {
            post_error(b, req, DP_NC);
            return 0;
        }
        r = find_record(b, d, h[3] == DP_C2_WRITE);
        if (h[3] == DP_C2_WRITE)
        {
            if (!r)
            {
                post_error(b, req, DP_LR);
                return 0;
            }
            r->length = d[3];
            memcpy(r->data, d + 4, d[3]);
        }
        memcpy(data + 2, d, 4);
        if (h[3] == DP_C2_READ && r)
            memcpy(data + 6, r->data, r->length < d[3] ? r->length : d[3]);
        post(b, h, h[3], CON, POS, data, (uint16_t)(h[3] == DP_C2_READ ? 6 + d[3] : 6));
        return 0;
    case DP_C2_ABORT:
        memset(b->connected, 0, sizeof b->connected);
        data[0] = 1;            /* locally generated */
        data[1] = d[0];
        data[2] = d[1];
        post(b, h, DP_C2_ABORT, IND, POS, data, 6);
        return 0;
    }
    return E_SERVICE_NOT_SUPPORTED;
}

/* The board of a call: NULL, with the error, for a board not served or not initialised. */
static struct board *board_of(uint8_t board, int *error)
{
    if (board >= BOARDS)
        *error = E_NO_DEVICE;
    else if (!boards[board].initialised)
        *error = E_NOT_INITIALIZED;
    else
        return &boards[board];
    return NULL;
}

const char *papi_version(void)
{
    return "PAPI stand-in 1.0 (stubs/libpapi.so)";
}

int papi_init(uint8_t board, uint32_t read_timeout, uint32_t write_timeout)
{
    struct board *b;
    (void)write_timeout;
    if (board >= BOARDS)
        return E_NO_DEVICE;
    pthread_mutex_lock(&lock);
    b = &boards[board];
    memset(b, 0, sizeof *b);
    reset_master(b);
    load_bus(b);
    strcpy((char *)b->areas[FW_VERSION], "stand-in firmware 1.0");
    b->read_timeout = read_timeout;
    b->initialised = 1;
    pthread_mutex_unlock(&lock);
    return 0;
}

int papi_end(uint8_t board)
{
    int error = 0;
    struct board *b;
    pthread_mutex_lock(&lock);
    if ((b = board_of(board, &error)) != NULL)
        b->initialised = 0;
    pthread_cond_broadcast(&arrived);
    pthread_mutex_unlock(&lock);
    return error;
}

int papi_send(uint8_t board, const uint8_t *header, const uint8_t *data, uint16_t length)
{
    int error = 0;
    struct board *b;
    pthread_mutex_lock(&lock);
    if ((b = board_of(board, &error)) != NULL)
    {
        if (header[2] == LAYER_FMB)
            error = fmb_service(b, header, data, length);
        else if (header[2] == LAYER_DPS)
            error = dps_service(b, header, data, length);
        else if (header[2] == LAYER_DP)
            error = dp_service(b, header, data, length);
        else
            error = E_SERVICE_NOT_SUPPORTED;
    }
    pthread_mutex_unlock(&lock);
    return error;
}

/* Takes the next confirmation or indication, waiting at most the read timeout for one. */
int papi_receive(uint8_t board, uint8_t *header, uint8_t *data, uint16_t *length, uint8_t *con_ind)
{
    int error = 0;
    struct board *b;
    struct timespec deadline;
    clock_gettime(CLOCK_REALTIME, &deadline);
    pthread_mutex_lock(&lock);
    if ((b = board_of(board, &error)) != NULL)
    {
        deadline.tv_sec += b->read_timeout / 1000;
        deadline.tv_nsec += (long)(b->read_timeout % 1000) * 1000000L;
        if (deadline.tv_nsec >= 1000000000L)
        {
            deadline.tv_sec++;
            deadline.tv_nsec -= 1000000000L;
        }
        while (b->initialised && !b->count &&
               pthread_cond_timedwait(&arrived, &lock, &deadline) != ETIMEDOUT)
            ;
        *con_ind = 0;
        if (!b->initialised)
            error = E_NOT_INITIALIZED;
        else if (b->count)
        {
            struct message *m = &b->queue[b->head];
            uint16_t n = m->length < *length ? m->length : *length;
            memcpy(header, m->header, 8);
            memcpy(data, m->data, n);
            *length = n;
            *con_ind = 1;
            b->head = (b->head + 1) % QUEUE_SIZE;
            b->count--;
        }
        else
            *length = 0;
    }
    pthread_mutex_unlock(&lock);
    return error;
}

int papi_set_data(uint8_t board, uint8_t area, uint16_t offset, uint16_t length, const uint8_t *data)
{
    int error = 0;
    struct board *b;
    pthread_mutex_lock(&lock);
    if ((b = board_of(board, &error)) != NULL)
    {
        if (offset + length > AREA_SIZE)
            error = E_INVALID_DATA_SIZE;
        else
            memcpy(b->areas[area] + offset, data, length);
    }
    pthread_mutex_unlock(&lock);
    return error;
}

int papi_get_data(uint8_t board, uint8_t area, uint16_t offset, uint16_t *length, uint8_t *data)
{
    int error = 0;
    struct board *b;
    pthread_mutex_lock(&lock);
    if ((b = board_of(board, &error)) != NULL)
    {
        if (offset + *length > AREA_SIZE)
            error = E_INVALID_DATA_SIZE;
        else
        {
            if (area == IO_IMAGE)
                exchange_data(b);
            memcpy(data, b->areas[area] + offset, *length);
        }
    }
    pthread_mutex_unlock(&lock);
    return error;
}

int papi_set_dps_input(uint8_t board, const uint8_t *data, uint8_t length, uint8_t *state)
{
    int error = 0;
    struct board *b;
    pthread_mutex_lock(&lock);
    if ((b = board_of(board, &error)) != NULL)
    {
        if (!b->slave_initialised)
            error = E_STATE_CONFLICT;
        else
        {
            memcpy(b->inputs, data, length < sizeof b->inputs ? length : sizeof b->inputs);
            *state = DPS_DATA_EXCHANGE;
        }
    }
    pthread_mutex_unlock(&lock);
    return error;
}

/* The slave's master partner on this bus hands the slave's inputs back as its outputs. */
int papi_get_dps_output(uint8_t board, uint8_t *data, uint8_t *length, uint8_t *state)
{
    int error = 0;
    struct board *b;
    pthread_mutex_lock(&lock);
    if ((b = board_of(board, &error)) != NULL)
    {
        if (!b->slave_initialised)
            error = E_STATE_CONFLICT;
        else
        {
            if (*length > b->slave_out)
                *length = b->slave_out;
            memcpy(data, b->inputs, *length);
            *state = DPS_DATA_EXCHANGE;
        }
    }
    pthread_mutex_unlock(&lock);
    return error;
}
