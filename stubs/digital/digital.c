/*
 * Stand-in for the native recognition engine "Calnenia.Digital" (digital-x64.dll / digital-x86.dll),
 * which can't be had. Built as libdigital-x64.so beside Calnenia.API.Digital.dll, where Mono's
 * DllImport("digital-x64.dll") finds it.
 *
 * Plain behaviour: media type from the file's signature, page count (1, or the PDF's page count),
 * thumbnail and shrink returning the image's bytes, configuration saved as a JSON file, no scanners
 * attached, asynchronous jobs complete at once.
 * The functions that take the access key (configuration read, image and text recognition, async result)
 * compare it with the engine's key, which is not known here: every key is refused, as the engine refuses
 * an unknown key.
 *
 * Marshalling: BOOL = int, strings UTF-8; strings and buffers handed out are freed by the caller through
 * the delete* functions; getLastError's text is owned here.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define EXPORT __attribute__((visibility("default")))

typedef struct
{
  char *DeviceID;
  char *Name;
  char *Description;
} ScannerDeviceItem;

typedef void (*ScanPageCallback)(char *fname, int page);
typedef void (*ScanCompletedCallback)(void);

typedef struct Job
{
  char *key;
  struct Job *next;
} Job;

static char lastError[512] = "";
static int lastErrorCode = 0;
static Job *jobs = NULL;
static int jobCounter = 0;

/* the engine's access key: not known, so no key is ever accepted */
static const char *engineKey = NULL;

static int fail(int code, const char *message, const char *detail)
{
  lastErrorCode = code;
  snprintf(lastError, sizeof(lastError), "%s%s%s", message, detail ? ": " : "", detail ? detail : "");
  return 0;
}

static int succeed(void)
{
  lastErrorCode = 0;
  lastError[0] = 0;
  return 1;
}

static int keyAccepted(const char *accessKey)
{
  if (engineKey == NULL || accessKey == NULL || strcmp(accessKey, engineKey) != 0)
    return fail(401, "Invalid access key", NULL);
  return 1;
}

static char *copyText(const char *text)
{
  char *copy = malloc(strlen(text) + 1);
  strcpy(copy, text);
  return copy;
}

/* reads a whole file; returns NULL (error set) when it can't be read */
static unsigned char *readFile(const char *path, long *size)
{
  FILE *f = path ? fopen(path, "rb") : NULL;
  unsigned char *data;
  if (f == NULL)
  {
    fail(2, "Cannot open file", path);
    return NULL;
  }
  fseek(f, 0, SEEK_END);
  *size = ftell(f);
  fseek(f, 0, SEEK_SET);
  data = malloc(*size + 1);
  if (fread(data, 1, *size, f) != (size_t)*size)
  {
    fclose(f);
    free(data);
    fail(5, "Cannot read file", path);
    return NULL;
  }
  fclose(f);
  data[*size] = 0;
  return data;
}

static Job **findJob(const char *key)
{
  Job **job = &jobs;
  while (key != NULL && *job != NULL && strcmp((*job)->key, key) != 0)
    job = &(*job)->next;
  return (key != NULL && *job != NULL) ? job : NULL;
}

/* eMediaType: 0 UNKNOWN, 1 PDF, 2 JPG, 3 PNG, 4 TIFF, 5 BMP */
static int mediaType(const unsigned char *data, long size)
{
  if (size >= 4 && memcmp(data, "%PDF", 4) == 0)
    return 1;
  if (size >= 3 && data[0] == 0xFF && data[1] == 0xD8 && data[2] == 0xFF)
    return 2;
  if (size >= 8 && memcmp(data, "\x89PNG\r\n\x1a\n", 8) == 0)
    return 3;
  if (size >= 4 && (memcmp(data, "II*\0", 4) == 0 || memcmp(data, "MM\0*", 4) == 0))
    return 4;
  if (size >= 2 && memcmp(data, "BM", 2) == 0)
    return 5;
  return 0;
}

/* counts the page objects of a PDF: "/Type /Page", not "/Type /Pages" */
static int pdfPageCount(const char *data, long size)
{
  int pages = 0;
  long i;
  for (i = 0; i + 5 <= size; i++)
  {
    long j = i + 5;
    if (memcmp(data + i, "/Type", 5) != 0)
      continue;
    while (j < size && (data[j] == ' ' || data[j] == '\r' || data[j] == '\n' || data[j] == '\t'))
      j++;
    if (j + 5 <= size && memcmp(data + j, "/Page", 5) == 0 && (j + 5 == size || data[j + 5] != 's'))
      pages++;
  }
  return pages;
}

static int imageBytes(const char *path, unsigned char **buffer, int *size)
{
  long length;
  unsigned char *data = readFile(path, &length);
  *buffer = NULL;
  *size = 0;
  if (data == NULL)
    return 0;
  if (mediaType(data, length) == 0)
  {
    free(data);
    return fail(6, "Unknown media type", path);
  }
  *buffer = data;
  *size = (int)length;
  return succeed();
}

EXPORT int initBrainDataWD(const char *dir)
{
  if (dir == NULL)
    return fail(3, "No data folder", NULL);
  return succeed();
}

EXPORT int clearBrainData(void)
{
  return succeed();
}

EXPORT const char *getLastError(void)
{
  return lastError;
}

EXPORT int getLastErrorCode(void)
{
  return lastErrorCode;
}

EXPORT void deleteText(char *text)
{
  free(text);
}

EXPORT void deleteTextArray(char **texts, int count)
{
  int i;
  for (i = 0; texts != NULL && i < count; i++)
    free(texts[i]);
  free(texts);
}

EXPORT void deleteLeptByteArray(unsigned char *buffer)
{
  free(buffer);
}

EXPORT void deleteScannersArray(void *items, int count)
{
  ScannerDeviceItem *scanners = items;
  int i;
  for (i = 0; scanners != NULL && i < count; i++)
  {
    free(scanners[i].DeviceID);
    free(scanners[i].Name);
    free(scanners[i].Description);
  }
  free(scanners);
}

EXPORT int retrieveConfiguration(const char *accessKey, int country, char **json)
{
  *json = NULL;
  if (!keyAccepted(accessKey))
    return 0;
  return fail(7, "No configuration data for the country", NULL);
}

EXPORT int retrieveConfigurationFile(const char *accessKey, const char *path, char **json)
{
  long size;
  *json = NULL;
  if (!keyAccepted(accessKey))
    return 0;
  *json = (char *)readFile(path, &size);
  return *json != NULL ? succeed() : 0;
}

EXPORT int saveConfigurationToFile(const char *json, const char *path)
{
  FILE *f = path ? fopen(path, "wb") : NULL;
  if (f == NULL)
    return fail(2, "Cannot write file", path);
  if (json != NULL)
    fputs(json, f);
  fclose(f);
  return succeed();
}

EXPORT int recognizeInvoiceImage(const char *task, const char *accessKey, const char *path, int country, const char *configuration, char **result)
{
  *result = NULL;
  if (!keyAccepted(accessKey))
    return 0;
  return fail(8, "No recognition data", path);
}

EXPORT int recognizeInvoiceText(const char *task, const char *accessKey, const char **lines, int count, int country, const char *configuration, char **result)
{
  *result = NULL;
  if (!keyAccepted(accessKey))
    return 0;
  return fail(8, "No recognition data", task);
}

EXPORT int getMediaType(const char *path, int *type)
{
  long size;
  unsigned char *data = readFile(path, &size);
  *type = 0;
  if (data == NULL)
    return 0;
  *type = mediaType(data, size);
  free(data);
  return succeed();
}

EXPORT int getPageCount(const char *path, int *pages)
{
  long size;
  unsigned char *data = readFile(path, &size);
  *pages = 0;
  if (data == NULL)
    return 0;
  switch (mediaType(data, size))
  {
    case 0: free(data); return fail(6, "Unknown media type", path);
    case 1: *pages = pdfPageCount((const char *)data, size); break;
    default: *pages = 1; break;
  }
  free(data);
  return succeed();
}

/* called with (quality, size) in the (resolution, page) places: the stand-in returns the image as it is */
EXPORT int createThumbnail(const char *path, unsigned char **buffer, int *size, int resolution, int page)
{
  return imageBytes(path, buffer, size);
}

EXPORT int shrinkImage(const char *path, unsigned char **buffer, int *size)
{
  return imageBytes(path, buffer, size);
}

EXPORT int getScanners(ScannerDeviceItem **items, int *count)
{
  *items = NULL;
  *count = 0;
  return succeed();
}

EXPORT int scanImages(const char *device, const char *path, int output, int offline, ScanPageCallback callback, ScanCompletedCallback completed, char ***files, int *count)
{
  *files = NULL;
  *count = 0;
  return fail(9, "Scanner not attached", device);
}

EXPORT int recognizeInvoiceImageAsync(const char *task, const char *path, int country, const char *configuration, char **jobKey)
{
  long size;
  unsigned char *data = readFile(path, &size);
  Job *job;
  char key[128];
  *jobKey = NULL;
  if (data == NULL)
    return 0;
  free(data);
  snprintf(key, sizeof(key), "%s#%d", task ? task : "", ++jobCounter);
  job = malloc(sizeof(Job));
  job->key = copyText(key);
  job->next = jobs;
  jobs = job;
  *jobKey = copyText(key);
  return succeed();
}

/* jobs complete at once */
EXPORT int recognizeInvoiceImageAsyncRunning(const char *jobKey, int *running)
{
  *running = 0;
  if (findJob(jobKey) == NULL)
    return fail(10, "Unknown job", jobKey);
  return succeed();
}

EXPORT int recognizeInvoiceImageAsyncResult(const char *accessKey, const char *jobKey, char **resultJson)
{
  *resultJson = NULL;
  if (!keyAccepted(accessKey))
    return 0;
  if (findJob(jobKey) == NULL)
    return fail(10, "Unknown job", jobKey);
  return fail(8, "No recognition data", jobKey);
}

EXPORT int recognizeInvoiceImageAsyncCancel(const char *jobKey)
{
  return succeed();
}

EXPORT int recognizeInvoiceImageAsyncClear(const char *jobKey)
{
  Job **job = findJob(jobKey);
  if (job != NULL)
  {
    Job *cleared = *job;
    *job = cleared->next;
    free(cleared->key);
    free(cleared);
  }
  return succeed();
}
