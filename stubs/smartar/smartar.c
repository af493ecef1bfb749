/*
 * Stand-in for the SmartAR SDK's native library (not the SDK): the 15 entry points that
 * SmartARController imports, built into libsmartar by the project's build. There is no camera or
 * recogniser: the host says when the camera sees the marker and at which pose
 * (smartar_standin_seeMarker), and getResult reports it, once the camera has delivered a frame,
 * for the empty id and for the targets that the recognizer holds. Structs are laid out as the C#
 * side marshals them (its bool is 4 bytes).
 */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>

#define MAX_WORKERS 8
#define CAMERA_FOVY 45.0f
#define ERROR_NOT_REGISTERED (-2138308603)

typedef struct { float x, y; } Vec2;
typedef struct { float x, y, z; } Vec3;
typedef struct { float w, x, y, z; } Quat;
typedef struct { float m[16]; } Matrix44;
typedef struct { Vec2 p0, p1, p2; } Triangle2;
typedef struct { void *pixels; int width, height, stride, format; } Image;
typedef struct { int count; int pad; void *targets[]; } TargetList;

typedef struct {
    void *smart, *sensorDevice, *screenDevice, *recognizer, *cameraImageDrawer;
} CreateParam;

typedef struct {
    void *target;
    int32_t isRecognized;
    Vec3 position;
    Quat rotation;
    uint64_t timestamp;
    Vec3 velocity, angularVelocity;
    int32_t targetTrackingState, sceneMappingState;
    int32_t numLandmarks, maxLandmarks;
    void *landmarks;
    int32_t numInitPoints, maxInitPoints;
    void *initPoints;
} RecognitionResult;

typedef struct {
    CreateParam param;
    int workerThreadEnabled;
    void *cameraDevice;
    int enabled, drawWidth, drawHeight, numMasks, workers, finish;
    uint64_t frameCount;
    uint64_t recogCount[MAX_WORKERS], recogTime[MAX_WORKERS];
} Controller;

static int markerInView;
static Vec3 markerPosition;
static Quat markerRotation = {1, 0, 0, 0};

void smartar_standin_seeMarker(int inView, const Vec3 *position, const Quat *rotation) {
    markerPosition = *position;
    markerRotation = *rotation;
    __atomic_store_n(&markerInView, inView, __ATOMIC_SEQ_CST);
}

void *smartar_SmartARController_doCreate(const CreateParam *param, int workerThreadEnabled) {
    Controller *self = calloc(1, sizeof(Controller));
    self->param = *param;
    self->workerThreadEnabled = workerThreadEnabled;
    return self;
}

void smartar_SmartARController_doDestroy(Controller *self) { free(self); }

int smartar_SmartARController_doEnable(Controller *self, void *cameraDevice) {
    self->cameraDevice = cameraDevice;
    __atomic_store_n(&self->enabled, 1, __ATOMIC_SEQ_CST);
    return 0;
}

int smartar_SmartARController_doDisable(Controller *self) {
    __atomic_store_n(&self->enabled, 0, __ATOMIC_SEQ_CST);
    self->cameraDevice = NULL;
    return 0;
}

int smartar_SmartARController_doDraw(Controller *self, int width, int height) {
    self->drawWidth = width;
    self->drawHeight = height;
    return 0;
}

int smartar_SmartARController_doEndFrame(Controller *self) {
    if (self->enabled) __atomic_add_fetch(&self->frameCount, 1, __ATOMIC_SEQ_CST);
    return 0;
}

static int isKnownTarget(Controller *self, void *target) {
    const TargetList *list = self->param.recognizer;
    if (target == NULL) return 1;
    for (int i = 0; list != NULL && i < list->count; i++)
        if (list->targets[i] == target) return 1;
    return 0;
}

int smartar_SmartARController_getResult(Controller *self, void *target, RecognitionResult *result) {
    int known = isKnownTarget(self, target);
    int seen = known && self->enabled && __atomic_load_n(&self->frameCount, __ATOMIC_SEQ_CST) > 0 && __atomic_load_n(&markerInView, __ATOMIC_SEQ_CST);
    result->target = target;
    result->isRecognized = seen;
    result->timestamp = self->frameCount;
    memset(&result->velocity, 0, sizeof(Vec3));
    memset(&result->angularVelocity, 0, sizeof(Vec3));
    result->targetTrackingState = seen ? 2 : 1;
    result->numLandmarks = 0;
    result->numInitPoints = 0;
    if (seen) {
        result->position = markerPosition;
        result->rotation = markerRotation;
    }
    return known ? 0 : ERROR_NOT_REGISTERED;
}

float smartar_SmartARController_getFovy(Controller *self) { return CAMERA_FOVY; }

Matrix44 smartar_SmartARController_getInitPointMatrix(Controller *self) {
    Matrix44 identity = {{1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1}};
    return identity;
}

/* The stand-in camera and screen are both at rotation 0 and the camera faces back: no change. */
void smartar_SmartARController_adjustPose(Controller *self, const Vec3 *fromPosition, const Quat *fromRotation,
                                          Vec3 *toPosition, Quat *toRotation) {
    *toPosition = *fromPosition;
    *toRotation = *fromRotation;
}

/* Each worker counts the recognition passes it makes while the camera is on, until finish. */
void smartar_SmartARController_runWorkerThread(Controller *self) {
    int index = __atomic_fetch_add(&self->workers, 1, __ATOMIC_SEQ_CST);
    if (index >= MAX_WORKERS) return;
    while (!__atomic_load_n(&self->finish, __ATOMIC_SEQ_CST)) {
        usleep(5000);
        if (__atomic_load_n(&self->enabled, __ATOMIC_SEQ_CST)) {
            __atomic_add_fetch(&self->recogCount[index], 1, __ATOMIC_SEQ_CST);
            __atomic_add_fetch(&self->recogTime[index], 5, __ATOMIC_SEQ_CST);
        }
    }
}

void smartar_SmartARController_finishWorkerThread(Controller *self) {
    __atomic_store_n(&self->finish, 1, __ATOMIC_SEQ_CST);
}

uint64_t smartar_SmartARController_getCameraFrameCount(Controller *self) {
    return __atomic_load_n(&self->frameCount, __ATOMIC_SEQ_CST);
}

uint64_t smartar_SmartARController_getRecogCount(Controller *self, int index) {
    return index >= 0 && index < MAX_WORKERS ? __atomic_load_n(&self->recogCount[index], __ATOMIC_SEQ_CST) : 0;
}

uint64_t smartar_SmartARController_getRecogTime(Controller *self, int index) {
    return index >= 0 && index < MAX_WORKERS ? __atomic_load_n(&self->recogTime[index], __ATOMIC_SEQ_CST) : 0;
}

void smartar_SmartARController_setTriangulateMasks(Controller *self, const Triangle2 *masks, int numMasks) {
    self->numMasks = numMasks;
}

/* The stand-in camera's picture is blank (black). */
void smartar_SmartARController_getImage(Controller *self, Image *image, uint64_t *timestamp) {
    if (image != NULL && image->pixels != NULL && image->height > 0 && image->stride > 0)
        memset(image->pixels, 0, (size_t)image->height * (size_t)image->stride);
    *timestamp = self->frameCount;
}
