/*
 * Stand-in for the native colour-correction port library (CabinetCorrectionPort) that drives the
 * LED wall over the USB-I2C link. The wall is a device and is not rebuilt here: this keeps a
 * simulated wall in memory, so what is written is what is read back, per cabinet and module, and
 * the display switches, the previews, the flash and the registers are kept as state.
 */
#include <stdbool.h>
#include <string.h>

#define CABINETS 288
#define MODULES 24
#define SERIAL_LENGTH 16
/* Readings pack the three gains as decimal RRRGGGBBB, each channel offset by 100. */
#define GAIN_OFFSET 100
/* An untouched module holds the gain that a colour reset writes. */
#define DEFAULT_GAIN 127
/* Register addresses are 16 bits wide. */
#define REGISTERS 0x10000

typedef struct {
    int gain[3];
    /* The gains kept in the wall's flash. */
    int flash[3];
} Module;

typedef struct {
    Module module[MODULES];
    /* The gains shown by a preview, which does not store them. */
    Module preview;
    bool hasSerial;
    char serial[SERIAL_LENGTH];
    int projectCode;
} Cabinet;

/* The one wall behind the link, shared by every port. */
static struct {
    bool initialized;
    Cabinet cabinet[CABINETS];
    bool showModuleCorrection;
    bool showPixelCorrection;
    bool showCabinetID;
    bool showChanges;
    bool showColorCorrection;
    int registers[REGISTERS];
} wall;

/* A port lives in the 260-byte block that its caller hands to the constructor. */
typedef struct {
    bool connected;
    bool addressMapped;
    bool slaveAddressSet;
    char serial[SERIAL_LENGTH];
} Port;

static bool validCabinet(int cabinet)
{
    return cabinet >= 0 && cabinet < CABINETS;
}

static bool validModule(int cabinet, int module)
{
    return validCabinet(cabinet) && module >= 0 && module < MODULES;
}

static void setGains(Module *module, int r, int g, int b)
{
    module->gain[0] = r;
    module->gain[1] = g;
    module->gain[2] = b;
}

/* The flash keeps every module's gains; reading it brings them back. */
static int copyFlash(bool toFlash)
{
    for (int c = 0; c < CABINETS; c++)
        for (int m = 0; m < MODULES; m++) {
            Module *module = &wall.cabinet[c].module[m];
            memcpy(toFlash ? module->flash : module->gain, toFlash ? module->gain : module->flash, sizeof(int[3]));
        }
    return 1;
}

Port *CabinetCorrectionWrapper_new(void *memory)
{
    if (!wall.initialized) {
        for (int c = 0; c < CABINETS; c++)
            for (int m = 0; m < MODULES; m++)
                setGains(&wall.cabinet[c].module[m], DEFAULT_GAIN, DEFAULT_GAIN, DEFAULT_GAIN);
        copyFlash(true);
        wall.initialized = true;
    }
    Port *port = memory;
    memset(port, 0, sizeof(Port));
    return port;
}

void CabinetCorrectionWrapper_ConnectUSB(Port *port)
{
    port->connected = true;
}

bool CabinetCorrectionWrapper_isCabinetConnectionOpen(Port *port)
{
    return port->connected;
}

void CabinetCorrectionWrapper_RegistryAddressMap(Port *port)
{
    port->addressMapped = true;
}

void CabinetCorrectionWrapper_CabinetSlaveAddressSet(Port *port)
{
    port->slaveAddressSet = true;
}

/* A register write reaches the wall only once the port's addresses are set up. */
void CabinetCorrectionWrapper_SendCabinetData(Port *port, int addr, int data)
{
    if (port->addressMapped && port->slaveAddressSet && addr >= 0 && addr < REGISTERS)
        wall.registers[addr] = data;
}

void CabinetCorrectionWrapper_DisplayColorCorrection(Port *port, bool isEnabled)
{
    wall.showColorCorrection = isEnabled;
}

void CabinetCorrectionWrapper_DisplayColorCorrectionModule(Port *port, bool isEnabled)
{
    wall.showModuleCorrection = isEnabled;
}

void CabinetCorrectionWrapper_DisplayRGBPixelCorrection(Port *port, bool isEnabled)
{
    wall.showPixelCorrection = isEnabled;
}

void CabinetCorrectionWrapper_DisplayCabinetID(Port *port, bool isEnabled)
{
    wall.showCabinetID = isEnabled;
}

void CabinetCorrectionWrapper_DisplayChangesCC(Port *port, bool isEnabled)
{
    wall.showChanges = isEnabled;
}

int CabinetCorrectionWrapper_ModuleCorrection(Port *port, int cabinet, int module, int r, int g, int b)
{
    if (!validModule(cabinet, module))
        return 0;
    setGains(&wall.cabinet[cabinet].module[module], r, g, b);
    return 1;
}

int CabinetCorrectionWrapper_CabinetCorrection(Port *port, int cabinet, int r, int g, int b)
{
    if (!validCabinet(cabinet))
        return 0;
    for (int m = 0; m < MODULES; m++)
        setGains(&wall.cabinet[cabinet].module[m], r, g, b);
    return 1;
}

int CabinetCorrectionWrapper_CabinetCorrectionPreview(Port *port, int cabinet, int r, int g, int b)
{
    if (!validCabinet(cabinet))
        return 0;
    setGains(&wall.cabinet[cabinet].preview, r, g, b);
    return 1;
}

int CabinetCorrectionWrapper_WriteCabinetFlashData(Port *port)
{
    return copyFlash(true);
}

int CabinetCorrectionWrapper_ReadCabinetFlashdata(Port *port)
{
    return copyFlash(false);
}

/* The wall answers all three channels at once, whichever colour is asked for. */
int CabinetCorrectionWrapper_ReadModuleGain(Port *port, int cabinet, int module, int color)
{
    if (!validModule(cabinet, module))
        return 0;
    const int *gain = wall.cabinet[cabinet].module[module].gain;
    return (gain[0] + GAIN_OFFSET) * 1000000 + (gain[1] + GAIN_OFFSET) * 1000 + (gain[2] + GAIN_OFFSET);
}

void CabinetCorrectionWrapper_SetCabinetSNChar(Port *port, int i, signed char x)
{
    if (i >= 0 && i < SERIAL_LENGTH)
        port->serial[i] = x;
}

bool CabinetCorrectionWrapper_WriteCabinetSN(Port *port, int cabinet, int module)
{
    if (!validModule(cabinet, module))
        return false;
    memcpy(wall.cabinet[cabinet].serial, port->serial, SERIAL_LENGTH);
    wall.cabinet[cabinet].hasSerial = true;
    return true;
}

/* Fails for a cabinet that was never given a serial. */
bool CabinetCorrectionWrapper_ReadCabinetSN(Port *port, int cabinet, int module)
{
    if (!validModule(cabinet, module) || !wall.cabinet[cabinet].hasSerial)
        return false;
    memcpy(port->serial, wall.cabinet[cabinet].serial, SERIAL_LENGTH);
    return true;
}

signed char CabinetCorrectionWrapper_GetCabinetSNChar(Port *port, int i)
{
    return (i >= 0 && i < SERIAL_LENGTH) ? port->serial[i] : 0;
}

/* The code is packed as year << 24 | month << 16 | count. */
bool CabinetCorrectionWrapper_WriteCabinetPC(Port *port, int cabinet, int module, int year, int month, int count)
{
    if (!validModule(cabinet, module))
        return false;
    wall.cabinet[cabinet].projectCode = (year << 24) | (month << 16) | (count & 0xFFFF);
    return true;
}

int CabinetCorrectionWrapper_ReadCabinetPC(Port *port, int cabinet, int module)
{
    return validModule(cabinet, module) ? wall.cabinet[cabinet].projectCode : 0;
}
