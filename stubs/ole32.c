// Stand-in for Windows' COM runtime (ole32.dll), which Mono loads as libole32.so: stubs/run.sh builds it
// and puts it on the library path. Mono on x86_64 aborts when a COM activation fails, so here every class
// is made as one bare object that answers only IUnknown. Form1.createShortcut's cast of it to WshShell
// then throws InvalidCastException, which its own catch turns into false, as a host without the Windows
// Script Host would.
#include <string.h>

typedef struct
    {
    unsigned char bytes[16];
    } guid;

typedef struct bareObject
    {
    const struct bareMethods *methods;
    } bareObject;

struct bareMethods
    {
    int (*queryInterface)(bareObject *self, const guid *iid, void **result);
    unsigned int (*addRef)(bareObject *self);
    unsigned int (*release)(bareObject *self);
    };

// {00000000-0000-0000-C000-000000000046}
static const guid iidUnknown = { { 0, 0, 0, 0, 0, 0, 0, 0, 0xC0, 0, 0, 0, 0, 0, 0, 0x46 } };

static int queryInterface(bareObject *self, const guid *iid, void **result)
    {
    if (memcmp(iid, &iidUnknown, sizeof(guid)) == 0)
        {
        *result = self;
        return (0);
        }
    *result = 0;
    // E_NOINTERFACE
    return ((int)0x80004002);
    }

// the one object is static, so counting references has nothing to free
static unsigned int addRef(bareObject *self)
    {
    return (1);
    }

static unsigned int release(bareObject *self)
    {
    return (1);
    }

static const struct bareMethods methods = { queryInterface, addRef, release };
static bareObject bare = { &methods };

int CoCreateInstance(const guid *clsid, void *outer, unsigned int context, const guid *iid, void **result)
    {
    return (queryInterface(&bare, iid, result));
    }
