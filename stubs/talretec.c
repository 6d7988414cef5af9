/* Stand-in for the native Talretec library, which can't be had here: keeps parameter sets and
 * arrays in memory. A set finds its items by item id, an array by position. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef struct {
	unsigned id;
	unsigned short type;
	int whole;
	double value;
} Item;

typedef struct {
	Item *items;
	int count;
	unsigned short text[32];
} Params;

static Item *find(Params *p, unsigned id) {
	for (int i = 0; p && i < p->count; i++)
		if (p->items[i].id == id) return &p->items[i];
	return NULL;
}

static Item *at(Params *p, int index) {
	return p && index >= 0 && index < p->count ? &p->items[index] : NULL;
}

#define SETTER(Name, Arg, Whole) \
	void Talretec##Name(Params *p, unsigned id, unsigned short type, Arg n) { \
		Item *item = find(p, id); \
		if (!item) { \
			p->items = realloc(p->items, (p->count + 1) * sizeof(Item)); \
			item = &p->items[p->count++]; \
		} \
		*item = (Item){ id, type, Whole, n }; \
	}
SETTER(SetParamInt, int, 1)
SETTER(SetParamUInt, unsigned, 1)
SETTER(SetParamFloat, float, 0)
SETTER(SetParamDouble, double, 0)
SETTER(SetArrayInt, int, 1)
SETTER(SetArrayFloat, float, 0)
SETTER(SetArrayDouble, double, 0)

static double value(Item *item) { return item ? item->value : 0; }

#define GETTERS(T, Name, Via) \
	T TalretecGetParam##Name(Params *p, unsigned id) { return (T)(Via)value(find(p, id)); } \
	T TalretecGetArray##Name(Params *p, int index) { return (T)(Via)value(at(p, index)); }
GETTERS(int, Int, long long)
GETTERS(unsigned, UInt, long long)
GETTERS(float, Float, double)
GETTERS(double, Double, double)

static unsigned short *text(Params *p, Item *item) {
	char buf[32];
	int n = 0;
	if (!item) return NULL;
	snprintf(buf, sizeof buf, item->whole ? "%.0f" : "%g", item->value);
	do p->text[n] = buf[n]; while (buf[n++]);
	return p->text;
}

unsigned short *TalretecGetParamString(Params *p, unsigned id) { return text(p, find(p, id)); }
unsigned short *TalretecGetArrayString(Params *p, int index) { return text(p, at(p, index)); }

int TalretecGetParamItemType(Params *p, unsigned id) {
	Item *item = find(p, id);
	return item ? item->type : -1;
}

Params *TalretecCreate(void) { return calloc(1, sizeof(Params)); }
Params *TalretecArrayCreate(void) { return TalretecCreate(); }

int TalretecClone(Params *p, Params *target) {
	if (!p || !target) return 0;
	target->items = realloc(target->items, (p->count + 1) * sizeof(Item));
	memcpy(target->items, p->items, p->count * sizeof(Item));
	target->count = p->count;
	return 1;
}
int TalretecArrayClone(Params *p, Params *target) { return TalretecClone(p, target); }

void TalretecRelease(Params *p) {
	if (p) free(p->items);
	free(p);
}
void TalretecArrayRelease(Params *p) { TalretecRelease(p); }
