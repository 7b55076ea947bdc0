/* Stand-in for the IOKit framework of the macOS host, as the front end's serial reader (005 _x___x___x____xxxxxxxxx.cs)
   calls it: this machine has no I/O registry, so no service matches and no property is read. */
unsigned int IOServiceGetMatchingService(unsigned int masterPort, void *matching) { return 0; }
void *IOServiceMatching(const char *name) { return 0; }
void *IORegistryEntryCreateCFProperty(unsigned int entry, void *key, void *allocator, unsigned int options) { return 0; }
int IOObjectRelease(unsigned int object) { return 0; }
