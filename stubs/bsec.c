/* Stand-in for Bosch's closed BSEC air-quality library (BSECLibrary64.dll), which cannot be had
 * here: the five calls the program makes, with the argument layouts its P/Invoke declarations use.
 * It computes its outputs from the inputs it is given: heat-compensated temperature and humidity
 * from the raw ones, an IAQ from the gas resistance against the best seen so far and from the
 * humidity, CO2 and bVOC equivalents from the IAQ, and an accuracy that rises with the samples.
 * It is not Bosch's algorithm.
 * Build: gcc -shared -fPIC -O2 -o libBSECLibrary64.so bsec.c -lm */
#include <math.h>
#include <stdint.h>
#include <string.h>

#define SAMPLE_INTERVAL_NS 3000000000LL
#define HEAT_OFFSET 1.0f

typedef struct { int8_t major, minor, major_bugfix, minor_bugfix; } version_t;
typedef struct { float sample_rate; int8_t sensor_id; } config_t;
typedef struct { int64_t time_stamp; float signal; int8_t dims; int8_t sensor_id; } input_t;
typedef struct { int64_t time_stamp; float signal; int8_t dims; int8_t sensor_id; int8_t accuracy; } output_t;
/* The caller's settings struct is packed: 63 bytes. */
typedef struct __attribute__((packed)) {
    int64_t next_call; uint32_t process_data; uint16_t heater_temperature, heater_duration;
    uint16_t heater_temperature_profile[10], heater_duration_profile[10];
    int8_t heater_profile_len, run_gas, pressure_oversampling, temperature_oversampling,
        humidity_oversampling, trigger_measurement, op_mode;
} settings_t;

static int64_t next_call, last_due;
static double best_gas;
static int samples;

int bsec_init(void)
{
    next_call = last_due = 0;
    best_gas = 0;
    samples = 0;
    return 0;
}

int bsec_get_version(version_t *v)
{
    v->major = 1; v->minor = 0; v->major_bugfix = 0; v->minor_bugfix = 0;
    return 0;
}

/* The physical inputs the virtual outputs need: pressure, humidity, temperature, gas, heat source. */
int bsec_update_subscription(const config_t *requested, uint8_t n_requested, config_t *required, uint8_t *n_required)
{
    static const int8_t inputs[] = { 1, 2, 3, 4, 14 };
    float rate = n_requested ? requested[0].sample_rate : 1.0f / 3;
    uint8_t n = 0;
    for (; n < sizeof inputs && n < *n_required; n++) {
        required[n].sample_rate = rate;
        required[n].sensor_id = inputs[n];
    }
    *n_required = n;
    return 0;
}

/* 0 when a sample is due (every 3 s), with the measurement the sensor is to make; sensors read
 * back to back within a second of the due call share that sample. */
int bsec_sensor_control(int64_t time_ns, settings_t *s)
{
    memset(s, 0, sizeof *s);
    if (time_ns < next_call && time_ns - last_due > 1000000000LL) {
        s->next_call = next_call;
        return 100;
    }
    if (time_ns >= next_call)
        last_due = time_ns;
    next_call = last_due + SAMPLE_INTERVAL_NS;
    s->next_call = next_call;
    s->process_data = 0x1F;
    s->heater_temperature = 320;
    s->heater_duration = 150;
    s->run_gas = 1;
    s->pressure_oversampling = 5;
    s->temperature_oversampling = 2;
    s->humidity_oversampling = 1;
    s->trigger_measurement = 1;
    s->op_mode = 1;
    return 0;
}

static double saturation(double t)
{
    return 6.112 * exp(17.62 * t / (243.12 + t));
}

static void put(output_t *out, int8_t *n, int8_t max, int64_t ts, int8_t id, double signal, int8_t accuracy)
{
    if (*n >= max)
        return;
    out[*n].time_stamp = ts;
    out[*n].signal = (float)signal;
    out[*n].dims = 1;
    out[*n].sensor_id = id;
    out[*n].accuracy = accuracy;
    (*n)++;
}

int bsec_do_steps(const input_t *in, int8_t n_in, output_t *out, int8_t *n_out)
{
    double gas = -1, t = NAN, rh = NAN, p = NAN, heat = 0;
    int64_t ts = 0;
    for (int i = 0; i < n_in; i++) {
        ts = in[i].time_stamp;
        switch (in[i].sensor_id) {
        case 1: p = in[i].signal; break;
        case 2: rh = in[i].signal; break;
        case 3: t = in[i].signal; break;
        case 4: gas = in[i].signal; break;
        case 14: heat = in[i].signal; break;
        }
    }
    if (gas <= 0 || isnan(t) || isnan(rh))
        return -1;
    samples++;
    if (gas > best_gas)
        best_gas = gas;
    double t_comp = t - heat - HEAT_OFFSET;
    double rh_comp = fmin(100, fmax(0, rh * saturation(t) / saturation(t_comp)));
    /* Air quality in percent: 75 from the gas resistance against the best seen, 25 from how near
     * the humidity is to 40 %. IAQ runs from 0 (clean) to 500. */
    double hum_score = 25.0 * fmax(0, 1 - fabs(rh_comp - 40) / 60);
    double gas_score = 75.0 * fmin(1, gas / best_gas);
    double iaq = (100 - hum_score - gas_score) * 5;
    int8_t accuracy = samples < 5 ? 0 : samples < 20 ? 1 : samples < 60 ? 2 : 3;
    int8_t n = 0, max = *n_out;
    put(out, &n, max, ts, 1, iaq, accuracy);
    put(out, &n, max, ts, 3, 500 + iaq * 6, accuracy);
    put(out, &n, max, ts, 4, 0.5 * exp(iaq / 100), accuracy);
    put(out, &n, max, ts, 6, t, 0);
    put(out, &n, max, ts, 7, p, 0);
    put(out, &n, max, ts, 12, samples >= 5, 0);
    put(out, &n, max, ts, 13, samples >= 20, 0);
    put(out, &n, max, ts, 14, t_comp, 0);
    put(out, &n, max, ts, 15, rh_comp, 0);
    *n_out = n;
    return 0;
}
