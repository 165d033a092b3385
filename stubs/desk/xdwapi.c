/*
 * Stand-in for the SymeDor Desk native toolkit libraries xdwapi.dll and xdwapib.dll, built by the
 * build into out/libxdwapi.so and out/libxdwapib.so (Mono maps the DLL names to them). It holds only
 * the entry points the project declares. Each hands its arguments on, through Mono's embedding API,
 * to the managed stand-in DravoNor.FB.SymeDor.Toolkit.Xdwapi running in the same process, so both
 * halves share one set of document handles. Results are 0 (or a positive size) or a negative error.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdint.h>
#include <stdio.h>
#include <string.h>

#define NOT_INSTALLED ((int32_t)0x80040005)
#define UNEXPECTED ((int32_t)0x8000FFFF)

typedef void *(*get_root_domain_fn)(void);
typedef void (*assembly_foreach_fn)(void (*)(void *, void *), void *);
typedef void *(*assembly_get_image_fn)(void *);
typedef const char *(*image_get_name_fn)(void *);
typedef void *(*domain_assembly_open_fn)(void *, const char *);
typedef void *(*class_from_name_fn)(void *, const char *, const char *);
typedef void *(*class_get_method_fn)(void *, const char *, int);
typedef void *(*runtime_invoke_fn)(void *, void *, void **, void **);
typedef void *(*object_unbox_fn)(void *);

static void *toolkit_image;

static void find_toolkit(void *assembly, void *user)
{
    assembly_get_image_fn get_image = (assembly_get_image_fn)dlsym(RTLD_DEFAULT, "mono_assembly_get_image");
    image_get_name_fn get_name = (image_get_name_fn)dlsym(RTLD_DEFAULT, "mono_image_get_name");
    void *image = get_image(assembly);
    if (strcmp(get_name(image), "DravoNor.FB.SymeDor.Toolkit") == 0)
    {
        toolkit_image = image;
    }
}

/* The toolkit assembly: already loaded, or loaded from the folder this library sits in. */
static void *toolkit(void)
{
    if (toolkit_image == NULL)
    {
        ((assembly_foreach_fn)dlsym(RTLD_DEFAULT, "mono_assembly_foreach"))(find_toolkit, NULL);
    }
    if (toolkit_image == NULL)
    {
        Dl_info self;
        char path[4096];
        if (dladdr((void *)toolkit, &self) == 0 || self.dli_fname == NULL)
        {
            return NULL;
        }
        snprintf(path, sizeof path, "%s", self.dli_fname);
        char *slash = strrchr(path, '/');
        snprintf(slash ? slash + 1 : path, sizeof path - (slash ? (size_t)(slash + 1 - path) : 0), "%s", "DravoNor.FB.SymeDor.Toolkit.dll");
        void *domain = ((get_root_domain_fn)dlsym(RTLD_DEFAULT, "mono_get_root_domain"))();
        void *assembly = ((domain_assembly_open_fn)dlsym(RTLD_DEFAULT, "mono_domain_assembly_open"))(domain, path);
        if (assembly != NULL)
        {
            toolkit_image = ((assembly_get_image_fn)dlsym(RTLD_DEFAULT, "mono_assembly_get_image"))(assembly);
        }
    }
    return toolkit_image;
}

/* Calls the static method Xdwapi.<name> with nargs arguments and returns its int result. */
static int32_t invoke(const char *name, int nargs, void **args)
{
    if (dlsym(RTLD_DEFAULT, "mono_runtime_invoke") == NULL || toolkit() == NULL)
    {
        return NOT_INSTALLED;
    }
    void *klass = ((class_from_name_fn)dlsym(RTLD_DEFAULT, "mono_class_from_name"))(toolkit_image, "DravoNor.FB.SymeDor.Toolkit", "Xdwapi");
    void *method = klass ? ((class_get_method_fn)dlsym(RTLD_DEFAULT, "mono_class_get_method_from_name"))(klass, name, nargs) : NULL;
    if (method == NULL)
    {
        return NOT_INSTALLED;
    }
    void *exception = NULL;
    void *result = ((runtime_invoke_fn)dlsym(RTLD_DEFAULT, "mono_runtime_invoke"))(method, NULL, args, &exception);
    if (exception != NULL || result == NULL)
    {
        return UNEXPECTED;
    }
    return *(int32_t *)((object_unbox_fn)dlsym(RTLD_DEFAULT, "mono_object_unbox"))(result);
}

int32_t XDW_OpenV8DocumentHandleW(const uint16_t *filePath, void **handle, void *mode)
{
    void *args[] = { &filePath, &handle, &mode };
    return invoke("NativeOpenV8DocumentHandleW", 3, args);
}

int32_t XDW_GetInformationW(int32_t index, void *output, int32_t size, void *reserved)
{
    void *args[] = { &index, &output, &size, &reserved };
    return invoke("NativeGetInformationW", 4, args);
}

int32_t Xdwa_ApplyOcr(void *handle, int32_t page, int32_t ocrEngine, void *option, void *reserved)
{
    void *args[] = { &handle, &page, &ocrEngine, &option, &reserved };
    return invoke("NativeApplyOcr", 5, args);
}
