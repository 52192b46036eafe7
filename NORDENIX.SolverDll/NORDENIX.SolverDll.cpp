/*
 * NORDENIX.SolverDll - the native solvers of the NORDENIX elective-subject planner.
 *
 * The .NET BLL calls this library through DllImport("NORDENIX.SolverDll.dll"); on Linux,
 * the BLL's build puts libNORDENIX.SolverDll.so beside NORDENIX.BLL.dll, where Mono finds it
 * under that name. The library holds two independent
 * solvers. Each one reads CSV files from a folder named by the caller and writes its
 * answer back into that folder, one answer per call.
 *
 * 1. Time-block layout (GenerateTimeBlockBLL.PrepareSolver / GenerateNextSolution):
 *      CreateSolver(folder)  reads timeblock.csv, subjectgroup.csv, conflict_matrix.csv,
 *                            constraint.csv and fixed.csv.
 *      GenNextSolution()     writes design.csv (solution, timeblock, subjectgroup, cost) with
 *                            the next layout and returns 1, or returns 0 when none is left.
 *      DeleteSolver()        frees everything.
 *    A layout puts every subject group in one block, so that:
 *      - a block holds no more groups than its size in timeblock.csv;
 *      - groups of one subject are in different blocks;
 *      - "Same" pairs share a block, "Different" pairs do not;
 *      - fixed.csv assignments hold.
 *    Cost: the estimated number of students whose two chosen subjects meet in one block.
 *    For subjects A and B with repel index r (conflict_matrix.csv), every pair of groups
 *    (a of A, b of B) placed in one block adds r * share(a) * share(b), where share is
 *    the group's part of its subject's total capacity. For one-group subjects this is
 *    exactly r when the two groups share a block. Costs are kept in integer thousandths.
 *
 *    Search: "Same" groups are merged into units, taken in a fixed order (fixed units
 *    first, then the most-conflicting subjects first). A depth-first branch and bound finds
 *    the cheapest completion of a partial layout; its lower bound adds, for every unit not
 *    yet placed, its cheapest open block given the units already placed. Each new best
 *    layout is polished by steepest descent (moving one unit, swapping two), which gives
 *    strong pruning early. Layouts come out in order of cost through Murty/Lawler
 *    partitioning: after a layout is returned, the rest of its subproblem is split into
 *    disjoint subproblems (same first i units, another block for unit i), which wait in a
 *    priority queue keyed by their lower bound and are solved only when they reach the
 *    top. So each call returns the cheapest layout not returned before.
 *    Layouts that differ only by renaming interchangeable blocks (same size, not named in
 *    fixed.csv) or by swapping interchangeable groups of one subject (same capacity, not
 *    named in constraint.csv or fixed.csv) count as one layout and are given once: the
 *    search prunes most such twins (an interchangeable block is opened only after the one
 *    before it; interchangeable groups take blocks in rising order), and an exact key
 *    check skips the rest when layouts are handed out. A layout whose group-to-block map,
 *    as the caller reads it back, equals an earlier one is skipped as well.
 *    Bounds: a call spends at most kTbCallBudget search nodes (polishing counts too) before
 *    it hands out the best layout it already holds, and never more than kTbHardBudget.
 *    A subproblem whose search ends on the budget gives the best layout found so far, so
 *    for large inputs the order is best-found rather than proven; one that found nothing
 *    is dropped. Measured on one x86-64 core: up to about 25 groups the layouts are exact
 *    (most calls take milliseconds, a few up to 0.3 s); from about 28 groups the budget
 *    binds and a call takes about 0.25-0.45 s.

 * 2. Student re-allocation (BacktrackingAlgorithmModel):
 *      CreateBacktrackingSolver(folder)  reads config.csv, option.csv, subject_group.csv
 *                                        and conflict.csv and finds the allocations.
 *      GenNextBacktrackingSolution()     writes allocation.csv (choice, subject,
 *                                        subject_group, moved_to) and returns 1, or 0.
 *      DeleteBacktrackingSolver()        frees everything.
 *    An allocation picks some of the student's choices (all subjects of a choice, or
 *    none) and one class for each picked subject, with at most max_elective_subject and
 *    at least min_elective_subject subjects, one class per block, no pair listed in
 *    conflict.csv, every preassigned class kept, and at least one class in a compulsory
 *    block when config.csv lists those blocks. A class can be used when it has a vacancy,
 *    when the student already holds it, or (model 1 only) when it is full, allow_move is
 *    1 and another class of its subject has a vacancy: one classmate is then to move
 *    there, and that class goes in moved_to.
 *    Allocations are compared as the caller's AllocationScore does: the priority values
 *    (order / 10) whose choice is fully allocated, the highest priority deciding first,
 *    then whether, and how many, compulsory blocks are held.
 *      model 1: strictly better than the student's current allocation. Allocations
 *               needing fewer moves come first (a move can fail in the caller's follow-up
 *               solve), then better ones, then those changing fewer classes.
 *      model 2: the given class is preassigned; no worse than the current allocation;
 *               best first, then fewest changes.
 *      model 3: a different set of classes, no worse than the current allocation; best
 *               first, then fewest changes, then the roomiest classes.
 *    All allocations are found at once by a depth-first search over the choices in
 *    priority order (bounded by kBtNodeBudget nodes), sorted, and handed out one per call.
 *
 * Paths: files are joined to the folder with '/' (or directly when the folder already
 * ends with a separator); the Delete functions remove the answer file.
 */

#include <algorithm>
#include <cctype>
#include <cstdint>
#include <cstdio>
#include <cstdlib>
#include <functional>
#include <map>
#include <mutex>
#include <queue>
#include <set>
#include <string>
#include <utility>
#include <vector>

#if defined(_WIN32)
#define SOLVER_EXPORT extern "C" __declspec(dllexport)
#else
#define SOLVER_EXPORT extern "C" __attribute__((visibility("default")))
#endif

namespace {

/* Setting NORDENIX_SOLVER_TRACE in the environment prints search statistics on stderr. */
bool Tracing()
{
    static const bool on = std::getenv("NORDENIX_SOLVER_TRACE") != nullptr;
    return on;
}

/* ---------------------------------------------------------------------------------------
 * CSV and file helpers
 * ------------------------------------------------------------------------------------- */

typedef std::vector<std::string> Row;

struct Table {
    bool present = false;
    Row header;
    std::vector<Row> rows;
};

std::string Trim(const std::string& s)
{
    size_t b = 0;
    size_t e = s.size();
    while (b < e && (s[b] == ' ' || s[b] == '\t')) b++;
    while (e > b && (s[e - 1] == ' ' || s[e - 1] == '\t')) e--;
    return s.substr(b, e - b);
}

std::string Lower(const std::string& s)
{
    std::string r = s;
    for (char& c : r) c = (char)std::tolower((unsigned char)c);
    return r;
}

/* Reads an RFC 4180 file as CsvHelper writes it: comma separated, fields quoted when they
 * hold a comma, quote, line break or outer space, quotes doubled, CRLF or LF line ends. A
 * UTF-8 byte order mark is skipped and blank lines are dropped. The first row is the
 * header. */
Table ReadCsv(const std::string& path)
{
    Table t;
    FILE* f = std::fopen(path.c_str(), "rb");
    if (!f) return t;
    std::string data;
    char buf[65536];
    size_t n;
    while ((n = std::fread(buf, 1, sizeof buf, f)) > 0) data.append(buf, n);
    std::fclose(f);
    t.present = true;

    size_t i = 0;
    if (data.size() >= 3 && (unsigned char)data[0] == 0xEF && (unsigned char)data[1] == 0xBB &&
        (unsigned char)data[2] == 0xBF)
        i = 3;

    std::vector<Row> all;
    Row row;
    std::string field;
    bool rowHasData = false;
    while (i < data.size()) {
        char c = data[i];
        if (c == '"') {
            i++;
            while (i < data.size()) {
                if (data[i] == '"') {
                    if (i + 1 < data.size() && data[i + 1] == '"') {
                        field += '"';
                        i += 2;
                    } else {
                        i++;
                        break;
                    }
                } else {
                    field += data[i++];
                }
            }
            rowHasData = true;
        } else if (c == ',') {
            row.push_back(field);
            field.clear();
            rowHasData = true;
            i++;
        } else if (c == '\r' || c == '\n') {
            if (c == '\r' && i + 1 < data.size() && data[i + 1] == '\n') i++;
            i++;
            if (rowHasData || !field.empty()) {
                row.push_back(field);
                all.push_back(row);
            }
            row.clear();
            field.clear();
            rowHasData = false;
        } else {
            field += c;
            rowHasData = true;
            i++;
        }
    }
    if (rowHasData || !field.empty()) {
        row.push_back(field);
        all.push_back(row);
    }
    if (!all.empty()) {
        t.header = all[0];
        t.rows.assign(all.begin() + 1, all.end());
    }
    return t;
}

/* Column index by header name (case-insensitive); the position is the fallback. */
int Column(const Table& t, const char* name, int fallback)
{
    std::string want = Lower(name);
    for (size_t i = 0; i < t.header.size(); i++) {
        if (Lower(Trim(t.header[i])) == want) return (int)i;
    }
    return fallback;
}

std::string Cell(const Row& r, int col)
{
    if (col < 0 || col >= (int)r.size()) return std::string();
    return r[col];
}

long long ToInt(const std::string& s, long long fallback)
{
    std::string t = Trim(s);
    if (t.empty()) return fallback;
    char* end = nullptr;
    long long v = std::strtoll(t.c_str(), &end, 10);
    if (end == t.c_str()) {
        double d = std::strtod(t.c_str(), &end);
        if (end == t.c_str()) return fallback;
        return (long long)d;
    }
    return v;
}

double ToDouble(const std::string& s, double fallback)
{
    std::string t = Trim(s);
    if (t.empty()) return fallback;
    char* end = nullptr;
    double v = std::strtod(t.c_str(), &end);
    if (end == t.c_str()) return fallback;
    return v;
}

std::vector<std::string> SplitBar(const std::string& s)
{
    std::vector<std::string> out;
    std::string cur;
    for (char c : s) {
        if (c == '|') {
            cur = Trim(cur);
            if (!cur.empty()) out.push_back(cur);
            cur.clear();
        } else {
            cur += c;
        }
    }
    cur = Trim(cur);
    if (!cur.empty()) out.push_back(cur);
    return out;
}

std::string CsvField(const std::string& s)
{
    bool quote = s.find_first_of(",\"\r\n") != std::string::npos ||
                 (!s.empty() && (s.front() == ' ' || s.back() == ' '));
    if (!quote) return s;
    std::string r = "\"";
    for (char c : s) {
        if (c == '"') r += '"';
        r += c;
    }
    r += '"';
    return r;
}

std::string CsvLine(const Row& r)
{
    std::string line;
    for (size_t i = 0; i < r.size(); i++) {
        if (i) line += ',';
        line += CsvField(r[i]);
    }
    line += "\r\n";
    return line;
}

bool EndsWithSeparator(const std::string& folder)
{
    return !folder.empty() && (folder.back() == '/' || folder.back() == '\\');
}

std::string JoinPath(const std::string& folder, const char* name)
{
    if (folder.empty()) return name;
    if (EndsWithSeparator(folder)) return folder + name;
    return folder + "/" + name;
}

bool WriteText(const std::string& path, const std::string& text)
{
    FILE* f = std::fopen(path.c_str(), "wb");
    if (!f) return false;
    bool ok = std::fwrite(text.data(), 1, text.size(), f) == text.size();
    ok = (std::fclose(f) == 0) && ok;
    return ok;
}

/* Writes an answer file into the folder. */
void WriteAnswer(const std::string& folder, const char* name, const std::string& text)
{
    WriteText(JoinPath(folder, name), text);
}

void RemoveAnswer(const std::string& folder, const char* name)
{
    if (folder.empty()) return;
    std::remove(JoinPath(folder, name).c_str());
}

/* ---------------------------------------------------------------------------------------
 * Time-block layout
 * ------------------------------------------------------------------------------------- */

const long long kTbCallBudget = 3000000;   // search nodes per GenNextSolution call
const long long kTbMinSolveBudget = 100000; // least budget one subproblem search gets
const long long kTbHardBudget = 12000000;  // a call never spends more than this
const int64_t kTbInfinite = INT64_MAX / 4;
const int kTbMaxBlocks = 64;
const long long kTbMaxRenamings = 40320; // block renamings tried to find a layout's leader

struct TbProblem {
    bool feasible = false;

    std::vector<std::string> blockCode;
    std::vector<int> blockSize;
    std::vector<int> blockPrevInClass; // previous interchangeable block, or -1

    std::vector<std::string> groupCode;
    std::vector<std::string> groupSubject;
    std::vector<std::string> groupLabel; // the code, or the kind of an interchangeable group

    int n = 0; // units, indexed by search position
    std::vector<std::vector<int>> unitGroups;
    std::vector<int> unitSize;
    std::vector<uint64_t> unitAllowed;
    std::vector<int> unitSymPrev; // previous interchangeable unit (position), or -1
    std::vector<int64_t> weight;  // n * n, thousandths of a student
    std::vector<uint8_t> differ;  // n * n
    int64_t constCost = 0;        // cost inside units, the same for every layout
};

struct TbSub {
    std::vector<uint8_t> prefix; // blocks of positions 0 .. prefix.size()-1
    uint64_t forbid = 0;         // blocks barred for position prefix.size()
    bool solved = false;
    int64_t key = 0;             // lower bound, or the cost once solved
    std::vector<uint8_t> sol;
};

struct TbQueueItem {
    int64_t key;
    int solvedRank; // 0 = solved, 1 = not yet: solved ones first on equal keys
    uint64_t seq;
    size_t sub;
    bool operator<(const TbQueueItem& o) const
    {
        if (key != o.key) return key > o.key;
        if (solvedRank != o.solvedRank) return solvedRank > o.solvedRank;
        return seq > o.seq;
    }
};

/* Depth-first branch and bound over the units in position order. */
class TbSearch {
public:
    explicit TbSearch(const TbProblem& p)
        : P(p), n(p.n), B((int)p.blockCode.size()), x(p.n, -1), inc((size_t)p.n * B, 0),
          diffCnt((size_t)p.n * B, 0), load(B, 0), used(B, 0)
    {
        std::vector<int> chainOf(n, -1);
        for (int q = 0; q < n; q++) {
            int prev = P.unitSymPrev[q];
            if (prev < 0) continue;
            if (chainOf[prev] < 0) {
                chainOf[prev] = (int)chains.size();
                chains.push_back(std::vector<int>(1, prev));
            }
            chainOf[q] = chainOf[prev];
            chains[chainOf[q]].push_back(q);
        }
        std::vector<int> classOf(B, -1);
        for (int b = 0; b < B; b++) {
            int prev = P.blockPrevInClass[b];
            if (prev < 0) continue;
            if (classOf[prev] < 0) {
                classOf[prev] = (int)blockClasses.size();
                blockClasses.push_back(std::vector<int>(1, prev));
            }
            classOf[b] = classOf[prev];
            blockClasses[classOf[b]].push_back(b);
        }
    }

    /* Places the prefix; false when it breaks a rule (which construction never does). */
    bool SetPrefix(const std::vector<uint8_t>& prefix)
    {
        Reset();
        for (size_t p = 0; p < prefix.size(); p++) {
            int b = prefix[p];
            if (!Fits((int)p, b) || !SymmetryOk((int)p, b)) return false;
            Place((int)p, b);
        }
        return true;
    }

    /* Lower bound of the subproblem, or kTbInfinite when it is empty. */
    int64_t LowerBound(const TbSub& s)
    {
        if (!SetPrefix(s.prefix)) return kTbInfinite;
        int p = (int)s.prefix.size();
        if (p == n) return g;
        int64_t best = kTbInfinite;
        for (int b = 0; b < B; b++) {
            if ((s.forbid >> b) & 1) continue;
            if (!Fits(p, b) || !SymmetryOk(p, b)) continue;
            best = std::min(best, inc[(size_t)p * B + b]);
        }
        if (best >= kTbInfinite) return kTbInfinite;
        int64_t rest = Bound(p + 1, kTbInfinite);
        if (rest >= kTbInfinite) return kTbInfinite;
        return g + best + rest;
    }

    /* Cheapest completion of the subproblem within the node budget. */
    bool Solve(const TbSub& s, long long budget, std::vector<uint8_t>& bestOut, int64_t& costOut,
               long long& nodesUsed)
    {
        found = false;
        bestCost = kTbInfinite;
        hinted = false;
        hintCost = kTbInfinite;
        nodes = 0;
        nodeBudget = budget;
        outOfBudget = false;
        startPos = (int)s.prefix.size();
        startForbid = s.forbid;
        current = &s;
        if (SetPrefix(s.prefix)) Dfs(startPos);
        current = nullptr;
        nodesUsed = nodes;
        if (found && (!hinted || bestCost <= hintCost)) {
            bestOut.assign(best.begin(), best.end());
            costOut = bestCost;
            return true;
        }
        if (!hinted) return false;
        bestOut = hint;
        costOut = hintCost;
        return true;
    }

    /* Steepest descent over moves of one unit and swaps of two, run on each new incumbent.
     * Units before the subproblem's position stay put, and the unit at that position keeps
     * off its barred blocks, so the layout stays in the subproblem. It may leave the
     * symmetry-reduced form; that is harmless: the Murty split around it still covers the
     * rest of the subproblem, and the layout-key check stops a repeat. */
    int64_t Polish(const TbSub& s, std::vector<uint8_t>& sol, int64_t cost)
    {
        int p0 = (int)s.prefix.size();
        std::vector<int64_t> sum((size_t)n * B, 0); // sum[q][b]: weight of q towards block b
        std::vector<int> dc((size_t)n * B, 0);      // units q must differ from, in block b
        std::vector<int> ld(B, 0);
        for (int q = 0; q < n; q++) {
            ld[sol[q]] += P.unitSize[q];
            for (int r = 0; r < n; r++) {
                if (r == q) continue;
                sum[(size_t)q * B + sol[r]] += P.weight[(size_t)q * n + r];
                dc[(size_t)q * B + sol[r]] += P.differ[(size_t)q * n + r];
            }
        }
        auto allowed = [&](int q, int b) {
            if (!((P.unitAllowed[q] >> b) & 1)) return false;
            return !(q == p0 && ((s.forbid >> b) & 1));
        };
        auto relocate = [&](int q, int from, int to) {
            for (int r = 0; r < n; r++) {
                if (r == q) continue;
                sum[(size_t)r * B + from] -= P.weight[(size_t)r * n + q];
                sum[(size_t)r * B + to] += P.weight[(size_t)r * n + q];
                dc[(size_t)r * B + from] -= P.differ[(size_t)r * n + q];
                dc[(size_t)r * B + to] += P.differ[(size_t)r * n + q];
            }
            ld[from] -= P.unitSize[q];
            ld[to] += P.unitSize[q];
            sol[q] = (uint8_t)to;
        };
        for (int round = 0; round < 10000; round++) {
            int64_t bestDelta = 0;
            int mq = -1, mb = -1, sq1 = -1, sq2 = -1;
            for (int q = p0; q < n; q++) {
                int a = sol[q];
                for (int b = 0; b < B; b++) {
                    if (b == a || !allowed(q, b) || dc[(size_t)q * B + b] != 0) continue;
                    if (ld[b] + P.unitSize[q] > P.blockSize[b]) continue;
                    int64_t d = sum[(size_t)q * B + b] - sum[(size_t)q * B + a];
                    if (d < bestDelta) {
                        bestDelta = d;
                        mq = q;
                        mb = b;
                        sq1 = -1;
                    }
                }
            }
            for (int q1 = p0; q1 < n; q1++) {
                for (int q2 = q1 + 1; q2 < n; q2++) {
                    int a = sol[q1];
                    int b = sol[q2];
                    if (a == b || !allowed(q1, b) || !allowed(q2, a)) continue;
                    int d12 = P.differ[(size_t)q1 * n + q2];
                    if (dc[(size_t)q1 * B + b] - d12 != 0 || dc[(size_t)q2 * B + a] - d12 != 0) continue;
                    if (ld[b] - P.unitSize[q2] + P.unitSize[q1] > P.blockSize[b]) continue;
                    if (ld[a] - P.unitSize[q1] + P.unitSize[q2] > P.blockSize[a]) continue;
                    int64_t w = P.weight[(size_t)q1 * n + q2];
                    int64_t d = (sum[(size_t)q1 * B + b] - w) - sum[(size_t)q1 * B + a] +
                                (sum[(size_t)q2 * B + a] - w) - sum[(size_t)q2 * B + b];
                    if (d < bestDelta) {
                        bestDelta = d;
                        sq1 = q1;
                        sq2 = q2;
                        mq = -1;
                    }
                }
            }
            nodes += (long long)(n - p0) * (n - p0 + B) / 16 + 1; // polish work counts too
            if (bestDelta >= 0) break;
            if (sq1 >= 0) {
                int a = sol[sq1];
                int b = sol[sq2];
                relocate(sq1, a, b);
                relocate(sq2, b, a);
            } else {
                relocate(mq, sol[mq], mb);
            }
            cost += bestDelta;
        }
        return cost;
    }

private:
    const TbProblem& P;
    int n;
    int B;
    std::vector<int> x;
    std::vector<int64_t> inc;
    std::vector<int> diffCnt;
    std::vector<int> load;
    std::vector<int> used;
    int64_t g = 0;

    bool found = false;              // best: the cheapest layout of the reduced form
    std::vector<int> best;
    int64_t bestCost = kTbInfinite;
    bool hinted = false;             // hint: a cheaper polished layout outside that form
    std::vector<uint8_t> hint;
    int64_t hintCost = kTbInfinite;
    std::vector<std::vector<int>> chains;      // interchangeable units, by position
    std::vector<std::vector<int>> blockClasses; // interchangeable blocks, by index
    long long nodes = 0;
    long long nodeBudget = 0;
    bool outOfBudget = false;
    int startPos = 0;
    uint64_t startForbid = 0;
    const TbSub* current = nullptr;

    void Reset()
    {
        std::fill(x.begin(), x.end(), -1);
        std::fill(inc.begin(), inc.end(), 0);
        std::fill(diffCnt.begin(), diffCnt.end(), 0);
        std::fill(load.begin(), load.end(), 0);
        std::fill(used.begin(), used.end(), 0);
        g = 0;
    }

    bool Fits(int p, int b) const
    {
        if (!((P.unitAllowed[p] >> b) & 1)) return false;
        if (load[b] + P.unitSize[p] > P.blockSize[b]) return false;
        return diffCnt[(size_t)p * B + b] == 0;
    }

    /* Keeps one layout of each family of symmetric layouts: an interchangeable block is
     * opened only after the one before it, and interchangeable groups of a subject take
     * blocks in rising order. */
    bool SymmetryOk(int p, int b) const
    {
        int prevBlock = P.blockPrevInClass[b];
        if (prevBlock >= 0 && used[b] == 0 && used[prevBlock] == 0) return false;
        int prevUnit = P.unitSymPrev[p];
        if (prevUnit >= 0 && x[prevUnit] >= 0 && b <= x[prevUnit]) return false;
        return true;
    }

    void Place(int p, int b)
    {
        x[p] = b;
        g += inc[(size_t)p * B + b];
        load[b] += P.unitSize[p];
        used[b]++;
        const int64_t* w = &P.weight[(size_t)p * n];
        const uint8_t* d = &P.differ[(size_t)p * n];
        for (int q = p + 1; q < n; q++) {
            inc[(size_t)q * B + b] += w[q];
            if (d[q]) diffCnt[(size_t)q * B + b]++;
        }
    }

    void Unplace(int p, int b)
    {
        const int64_t* w = &P.weight[(size_t)p * n];
        const uint8_t* d = &P.differ[(size_t)p * n];
        for (int q = p + 1; q < n; q++) {
            inc[(size_t)q * B + b] -= w[q];
            if (d[q]) diffCnt[(size_t)q * B + b]--;
        }
        used[b]--;
        load[b] -= P.unitSize[p];
        g -= inc[(size_t)p * B + b];
        x[p] = -1;
    }

    /* Sum over the units from position 'from' of their cheapest open block; stops early
     * once it reaches 'limit'. kTbInfinite when some unit has no block left. */
    int64_t Bound(int from, int64_t limit) const
    {
        int64_t sum = 0;
        int need = 0;
        for (int q = from; q < n; q++) {
            int64_t m = kTbInfinite;
            for (int b = 0; b < B; b++) {
                if (!Fits(q, b)) continue;
                int64_t v = inc[(size_t)q * B + b];
                if (v < m) m = v;
            }
            if (m >= kTbInfinite) return kTbInfinite;
            sum += m;
            need += P.unitSize[q];
            if (sum >= limit) return sum;
        }
        int freeSlots = 0;
        for (int b = 0; b < B; b++) freeSlots += P.blockSize[b] - load[b];
        if (need > freeSlots) return kTbInfinite;
        return sum;
    }

    /* Layouts must cost less than this to be worth finding. */
    int64_t Limit() const
    {
        int64_t limit = found ? bestCost : kTbInfinite;
        if (hinted) limit = std::min(limit, hintCost + 1);
        return limit;
    }

    void SortChains(std::vector<uint8_t>& t) const
    {
        for (const std::vector<int>& chain : chains) {
            uint8_t blocks[kTbMaxBlocks];
            size_t k = 0;
            for (int q : chain) blocks[k++] = t[q];
            std::sort(blocks, blocks + k);
            for (size_t i = 0; i < k; i++) t[chain[i]] = blocks[i];
        }
    }

    /* The smallest layout (compared in position order) into which renaming interchangeable
     * blocks and swapping interchangeable groups turn sol. It obeys the pruning rules, so
     * the search can reach it. False when there are too many renamings to try. */
    bool LexLeader(const std::vector<uint8_t>& sol, std::vector<uint8_t>& leader) const
    {
        long long renamings = 1;
        for (const std::vector<int>& cls : blockClasses)
            for (size_t i = 2; i <= cls.size(); i++)
                if ((renamings *= (long long)i) > kTbMaxRenamings) return false;
        leader = sol;
        SortChains(leader);
        std::vector<int> map(B);
        for (int b = 0; b < B; b++) map[b] = b;
        std::vector<uint8_t> y(n);
        std::vector<std::vector<int>> targets = blockClasses;
        std::function<void(size_t)> visit = [&](size_t k) {
            if (k == blockClasses.size()) {
                for (int q = 0; q < n; q++) y[q] = (uint8_t)map[sol[q]];
                SortChains(y);
                if (y < leader) leader = y;
                return;
            }
            const std::vector<int>& cls = blockClasses[k];
            std::vector<int>& t = targets[k];
            std::sort(t.begin(), t.end());
            do {
                for (size_t i = 0; i < cls.size(); i++) map[cls[i]] = t[i];
                visit(k + 1);
            } while (std::next_permutation(t.begin(), t.end()));
            for (int b : cls) map[b] = b;
        };
        visit(0);
        return true;
    }

    /* Whether a layout obeys the pruning rules of SymmetryOk. */
    bool InReducedForm(const std::vector<uint8_t>& sol) const
    {
        std::vector<int> seen(B, 0);
        for (int q = 0; q < n; q++) {
            int b = sol[q];
            int prevBlock = P.blockPrevInClass[b];
            if (prevBlock >= 0 && seen[b] == 0 && seen[prevBlock] == 0) return false;
            int prevUnit = P.unitSymPrev[q];
            if (prevUnit >= 0 && b <= sol[prevUnit]) return false;
            seen[b]++;
        }
        return true;
    }

    /* Turns a polished layout into a member of its family that the search can reach; true
     * when that member lies inside the subproblem. */
    bool Canonicalize(const TbSub& s, std::vector<uint8_t>& sol) const
    {
        std::vector<uint8_t> t;
        if (!LexLeader(sol, t)) {
            if (!InReducedForm(sol)) return false;
            t = sol;
        }
        int p0 = (int)s.prefix.size();
        for (int q = 0; q < p0; q++)
            if (t[q] != s.prefix[q]) return false;
        if (p0 < n && ((s.forbid >> t[p0]) & 1)) return false;
        sol = t;
        return true;
    }

    void Dfs(int p)
    {
        if (outOfBudget) return;
        if (p == n) {
            if (g >= Limit()) return;
            found = true;
            bestCost = g;
            best = x;
            /* A polished incumbent prunes far more of the tree. If it leaves the reduced
             * form, it only bounds the search (as a hint), so that an equally cheap layout
             * of the reduced form is still found and preferred. */
            std::vector<uint8_t> sol(x.begin(), x.end());
            int64_t cost = Polish(*current, sol, g);
            if (cost < g) {
                if (Canonicalize(*current, sol)) {
                    bestCost = cost;
                    best.assign(sol.begin(), sol.end());
                } else if (cost < hintCost) {
                    hinted = true;
                    hintCost = cost;
                    hint = sol;
                }
            }
            return;
        }
        int cand[kTbMaxBlocks];
        int m = 0;
        for (int b = 0; b < B; b++) {
            if (p == startPos && ((startForbid >> b) & 1)) continue;
            if (!Fits(p, b) || !SymmetryOk(p, b)) continue;
            cand[m++] = b;
        }
        const int64_t* row = &inc[(size_t)p * B];
        std::stable_sort(cand, cand + m, [row](int a, int c) { return row[a] < row[c]; });
        for (int k = 0; k < m; k++) {
            if (++nodes > nodeBudget) {
                outOfBudget = true;
                return;
            }
            int b = cand[k];
            int64_t limit = Limit();
            if (g + row[b] >= limit) break; // candidates are sorted by cost
            Place(p, b);
            int64_t h = (p + 1 < n) ? Bound(p + 1, limit - g) : 0;
            if (h < kTbInfinite && g + h < limit) Dfs(p + 1);
            Unplace(p, b);
            if (outOfBudget) return;
        }
    }
};

struct TbSolver {
    std::string folder;
    TbProblem P;
    std::vector<TbSub> subs;
    std::priority_queue<TbQueueItem> queue;
    uint64_t seq = 0;
    int emitted = 0;
    std::set<std::string> seenLayouts;
    std::set<std::string> seenViews;
};

/* The group code as GenerateNextSolution stores it: "_1" is added to codes with no '_'. */
std::string CallerGroupKey(const std::string& code)
{
    if (code.find('_') == std::string::npos) return code + "_1";
    return code;
}

int FindRoot(std::vector<int>& parent, int a)
{
    while (parent[a] != a) {
        parent[a] = parent[parent[a]];
        a = parent[a];
    }
    return a;
}

bool BuildTbProblem(const std::string& folder, TbProblem& P)
{
    P = TbProblem();

    /* Blocks. */
    Table tb = ReadCsv(JoinPath(folder, "timeblock.csv"));
    int cBlock = Column(tb, "timeblock", 0);
    int cSize = Column(tb, "size", 1);
    std::map<std::string, int> blockIndex;
    for (const Row& r : tb.rows) {
        std::string code = Cell(r, cBlock);
        if (Trim(code).empty() || blockIndex.count(code)) continue;
        long long size = ToInt(Cell(r, cSize), 0);
        blockIndex[code] = (int)P.blockCode.size();
        P.blockCode.push_back(code);
        P.blockSize.push_back((int)std::max(0LL, std::min(size, 1000000LL)));
    }
    int B = (int)P.blockCode.size();
    if (B == 0 || B > kTbMaxBlocks) return false;

    /* Subject groups. */
    Table sg = ReadCsv(JoinPath(folder, "subjectgroup.csv"));
    int cGroup = Column(sg, "subjectgroup", 0);
    int cCap = Column(sg, "capacity", 1);
    int cSubj = Column(sg, "subject", 2);
    std::map<std::string, int> groupIndex;
    std::vector<double> groupCap;
    for (const Row& r : sg.rows) {
        std::string code = Cell(r, cGroup);
        if (Trim(code).empty() || groupIndex.count(code)) continue;
        groupIndex[code] = (int)P.groupCode.size();
        P.groupCode.push_back(code);
        std::string subject = Cell(r, cSubj);
        P.groupSubject.push_back(Trim(subject).empty() ? code : subject);
        groupCap.push_back(std::max(0.0, ToDouble(Cell(r, cCap), 0.0)));
    }
    int G = (int)P.groupCode.size();
    if (G == 0) return false;

    /* Repel index of subject pairs; both directions are listed, the larger one is used. */
    std::map<std::pair<std::string, std::string>, double> repel;
    Table cm = ReadCsv(JoinPath(folder, "conflict_matrix.csv"));
    int c1 = Column(cm, "subjectgroup1", 0);
    int c2 = Column(cm, "subjectgroup2", 1);
    int c3 = Column(cm, "repelindex", 2);
    for (const Row& r : cm.rows) {
        std::string a = Cell(r, c1);
        std::string b = Cell(r, c2);
        double v = ToDouble(Cell(r, c3), 0.0);
        if (a == b || v <= 0) continue;
        if (b < a) std::swap(a, b);
        double& slot = repel[std::make_pair(a, b)];
        slot = std::max(slot, v);
    }

    /* Constraints and fixed assignments. */
    std::vector<std::pair<int, int>> sames;
    std::vector<std::pair<int, int>> differents;
    Table ct = ReadCsv(JoinPath(folder, "constraint.csv"));
    int k1 = Column(ct, "subjectgroup1", 0);
    int k2 = Column(ct, "subjectgroup2", 1);
    int k3 = Column(ct, "action", 2);
    std::vector<uint8_t> constrained(G, 0);
    for (const Row& r : ct.rows) {
        auto a = groupIndex.find(Cell(r, k1));
        auto b = groupIndex.find(Cell(r, k2));
        if (a == groupIndex.end() || b == groupIndex.end()) continue;
        std::string act = Lower(Trim(Cell(r, k3)));
        if (act == "same" || act == "s") {
            sames.push_back(std::make_pair(a->second, b->second));
        } else if (act == "different" || act == "d") {
            if (a->second == b->second) return false;
            differents.push_back(std::make_pair(a->second, b->second));
        } else {
            continue;
        }
        constrained[a->second] = constrained[b->second] = 1;
    }
    std::vector<int> groupFixed(G, -1);
    std::vector<uint8_t> blockIsFixedTarget(B, 0);
    Table fx = ReadCsv(JoinPath(folder, "fixed.csv"));
    int f1 = Column(fx, "subjectgroup", 0);
    int f2 = Column(fx, "timeblock", 1);
    for (const Row& r : fx.rows) {
        auto a = groupIndex.find(Cell(r, f1));
        if (a == groupIndex.end()) continue;
        auto b = blockIndex.find(Cell(r, f2));
        if (b == blockIndex.end()) return false; // a fixed block that does not exist
        if (groupFixed[a->second] >= 0 && groupFixed[a->second] != b->second) return false;
        groupFixed[a->second] = b->second;
        blockIsFixedTarget[b->second] = 1;
        constrained[a->second] = 1;
    }

    /* Units: groups joined by "Same". */
    std::vector<int> parent(G);
    for (int i = 0; i < G; i++) parent[i] = i;
    for (auto& s : sames) {
        int a = FindRoot(parent, s.first);
        int b = FindRoot(parent, s.second);
        if (a != b) parent[std::max(a, b)] = std::min(a, b);
    }
    std::vector<int> unitOfRoot(G, -1);
    std::vector<std::vector<int>> units;
    for (int i = 0; i < G; i++) {
        int r = FindRoot(parent, i);
        if (unitOfRoot[r] < 0) {
            unitOfRoot[r] = (int)units.size();
            units.push_back(std::vector<int>());
        }
        units[unitOfRoot[r]].push_back(i);
    }
    int n = (int)units.size();
    std::vector<int> groupUnit(G);
    for (int u = 0; u < n; u++)
        for (int gI : units[u]) groupUnit[gI] = u;

    /* Capacity share of each group within its subject. */
    std::map<std::string, std::vector<int>> subjectGroups;
    for (int i = 0; i < G; i++) subjectGroups[P.groupSubject[i]].push_back(i);
    std::vector<double> share(G, 0.0);
    for (auto& e : subjectGroups) {
        double total = 0;
        for (int gI : e.second) total += groupCap[gI];
        for (int gI : e.second)
            share[gI] = total > 0 ? groupCap[gI] / total : 1.0 / (double)e.second.size();
    }

    /* Unit properties in file order (before reordering). */
    std::vector<int> uSize(n);
    std::vector<int> uFixed(n, -1);
    std::vector<uint64_t> uAllowed(n, 0);
    uint64_t allBlocks = (B == 64) ? ~0ULL : ((1ULL << B) - 1);
    for (int u = 0; u < n; u++) {
        uSize[u] = (int)units[u].size();
        for (int gI : units[u]) {
            if (groupFixed[gI] >= 0) {
                if (uFixed[u] >= 0 && uFixed[u] != groupFixed[gI]) return false;
                uFixed[u] = groupFixed[gI];
            }
        }
        uint64_t mask = (uFixed[u] >= 0) ? (1ULL << uFixed[u]) : allBlocks;
        for (int b = 0; b < B; b++)
            if (P.blockSize[b] < uSize[u]) mask &= ~(1ULL << b);
        if (mask == 0) return false;
        uAllowed[u] = mask;
    }

    /* Pair weights and "must differ" between units. */
    std::vector<int64_t> W((size_t)n * n, 0);
    std::vector<uint8_t> D((size_t)n * n, 0);
    int64_t constCost = 0;
    for (int i = 0; i < G; i++) {
        for (int j = i + 1; j < G; j++) {
            int ui = groupUnit[i];
            int uj = groupUnit[j];
            bool sameSubject = P.groupSubject[i] == P.groupSubject[j];
            if (sameSubject) {
                if (ui == uj) return false; // one block cannot hold two groups of a subject
                D[(size_t)ui * n + uj] = D[(size_t)uj * n + ui] = 1;
                continue;
            }
            std::string a = P.groupSubject[i];
            std::string b = P.groupSubject[j];
            if (b < a) std::swap(a, b);
            auto it = repel.find(std::make_pair(a, b));
            if (it == repel.end()) continue;
            int64_t w = (int64_t)(it->second * share[i] * share[j] * 1000.0 + 0.5);
            if (w <= 0) continue;
            if (ui == uj) {
                constCost += w;
            } else {
                W[(size_t)ui * n + uj] += w;
                W[(size_t)uj * n + ui] += w;
            }
        }
    }
    for (auto& d : differents) {
        int ui = groupUnit[d.first];
        int uj = groupUnit[d.second];
        if (ui == uj) return false; // "Same" and "Different" at once
        D[(size_t)ui * n + uj] = D[(size_t)uj * n + ui] = 1;
    }

    /* Search order: fixed units first, then by how much the unit's subjects clash. */
    std::map<std::string, int64_t> subjectWeight;
    for (auto& e : repel) {
        subjectWeight[e.first.first] += (int64_t)e.second;
        subjectWeight[e.first.second] += (int64_t)e.second;
    }
    std::vector<int64_t> uKey(n, 0);
    std::vector<int> uFirst(n, 0);
    for (int u = 0; u < n; u++) {
        uFirst[u] = units[u][0];
        for (int gI : units[u]) uKey[u] += subjectWeight[P.groupSubject[gI]];
    }
    std::vector<int> order(n);
    for (int u = 0; u < n; u++) order[u] = u;
    std::stable_sort(order.begin(), order.end(), [&](int a, int b) {
        bool fa = uFixed[a] >= 0;
        bool fb = uFixed[b] >= 0;
        if (fa != fb) return fa;
        if (uSize[a] != uSize[b]) return uSize[a] > uSize[b];
        if (uKey[a] != uKey[b]) return uKey[a] > uKey[b];
        return uFirst[a] < uFirst[b];
    });

    P.n = n;
    P.unitGroups.resize(n);
    P.unitSize.resize(n);
    P.unitAllowed.resize(n);
    P.weight.assign((size_t)n * n, 0);
    P.differ.assign((size_t)n * n, 0);
    for (int p = 0; p < n; p++) {
        int u = order[p];
        P.unitGroups[p] = units[u];
        P.unitSize[p] = uSize[u];
        P.unitAllowed[p] = uAllowed[u];
        for (int q = 0; q < n; q++) {
            P.weight[(size_t)p * n + q] = W[(size_t)u * n + order[q]];
            P.differ[(size_t)p * n + q] = D[(size_t)u * n + order[q]];
        }
    }
    P.constCost = constCost;

    /* Interchangeable groups: one subject, same capacity, no constraint, no fixed block. */
    P.unitSymPrev.assign(n, -1);
    P.groupLabel.assign(G, std::string());
    for (int i = 0; i < G; i++) P.groupLabel[i] = "G" + P.groupCode[i];
    std::map<std::pair<std::string, double>, int> lastOfKind;
    for (int p = 0; p < n; p++) {
        if (P.unitSize[p] != 1) continue;
        int gI = P.unitGroups[p][0];
        if (constrained[gI]) continue;
        auto key = std::make_pair(P.groupSubject[gI], groupCap[gI]);
        char capText[64];
        std::snprintf(capText, sizeof capText, "%.17g", groupCap[gI]);
        P.groupLabel[gI] = "S" + P.groupSubject[gI] + "\x1f" + capText;
        auto it = lastOfKind.find(key);
        if (it != lastOfKind.end()) P.unitSymPrev[p] = it->second;
        lastOfKind[key] = p;
    }

    /* Interchangeable blocks: same size, not named in fixed.csv. */
    P.blockPrevInClass.assign(B, -1);
    std::map<int, int> lastOfSize;
    for (int b = 0; b < B; b++) {
        if (blockIsFixedTarget[b]) continue;
        auto it = lastOfSize.find(P.blockSize[b]);
        if (it != lastOfSize.end()) P.blockPrevInClass[b] = it->second;
        lastOfSize[P.blockSize[b]] = b;
    }

    /* Quick impossibility checks; the search finds the rest. */
    long long slots = 0;
    for (int b = 0; b < B; b++) slots += P.blockSize[b];
    if ((long long)G > slots) return false;
    for (auto& e : subjectGroups)
        if ((int)e.second.size() > B) return false;

    P.feasible = true;
    return true;
}

/* The group -> block map as GenerateNextSolution builds it from design.csv. */
std::string TbCallerView(const TbProblem& P, const std::vector<uint8_t>& sol)
{
    std::map<std::string, std::string> view;
    for (int p = 0; p < P.n; p++)
        for (int gI : P.unitGroups[p]) view[CallerGroupKey(P.groupCode[gI])] = P.blockCode[sol[p]];
    std::string s;
    for (auto& e : view) {
        s += e.first;
        s += '\x1f';
        s += e.second;
        s += '\x1e';
    }
    return s;
}

/* A key that is equal for two layouts exactly when one turns into the other by renaming
 * interchangeable blocks and swapping interchangeable groups: for each class of blocks
 * (a block with no interchangeable partner is a class of its own), the sorted list of
 * its blocks' contents, where an interchangeable group stands for its kind only. Two
 * layouts with equal maps also have equal keys. */
std::string TbLayoutKey(const TbProblem& P, const std::vector<uint8_t>& sol)
{
    int B = (int)P.blockCode.size();
    std::vector<std::vector<std::string>> content(B);
    for (int p = 0; p < P.n; p++)
        for (int gI : P.unitGroups[p]) content[sol[p]].push_back(P.groupLabel[gI]);
    std::vector<int> classHead(B);
    for (int b = 0; b < B; b++) classHead[b] = P.blockPrevInClass[b] < 0 ? b : classHead[P.blockPrevInClass[b]];
    std::map<int, std::vector<std::string>> classes;
    for (int b = 0; b < B; b++) {
        std::sort(content[b].begin(), content[b].end());
        std::string text;
        for (auto& l : content[b]) {
            text += l;
            text += '\x1f';
        }
        classes[classHead[b]].push_back(text);
    }
    std::string key;
    for (auto& e : classes) {
        std::sort(e.second.begin(), e.second.end());
        key += std::to_string(e.first);
        key += ':';
        for (auto& t : e.second) {
            key += t;
            key += '\x1e';
        }
        key += '\x1d';
    }
    return key;
}

std::string TbDesignText(const TbProblem& P, const std::vector<uint8_t>& sol, int64_t cost, int number)
{
    std::vector<std::pair<int, int>> cells; // (block, group)
    for (int p = 0; p < P.n; p++)
        for (int gI : P.unitGroups[p]) cells.push_back(std::make_pair((int)sol[p], gI));
    std::sort(cells.begin(), cells.end());
    char costText[64];
    int64_t total = cost + P.constCost;
    std::snprintf(costText, sizeof costText, "%lld.%03lld", (long long)(total / 1000),
                  (long long)(total % 1000));
    std::string text = CsvLine(Row{"solution", "timeblock", "subjectgroup", "cost"});
    for (auto& c : cells) {
        text += CsvLine(Row{std::to_string(number), P.blockCode[c.first], P.groupCode[c.second],
                            costText});
    }
    return text;
}

void TbPush(TbSolver& S, TbSub&& sub)
{
    S.subs.push_back(std::move(sub));
    const TbSub& s = S.subs.back();
    S.queue.push(TbQueueItem{s.key, s.solved ? 0 : 1, S.seq++, S.subs.size() - 1});
}

/* Splits what is left of a solved subproblem into disjoint subproblems. */
void TbBranch(TbSolver& S, TbSearch& search, size_t index)
{
    std::vector<uint8_t> sol = S.subs[index].sol;
    size_t p0 = S.subs[index].prefix.size();
    uint64_t forbid0 = S.subs[index].forbid;
    for (size_t i = p0; i < sol.size(); i++) {
        TbSub child;
        child.prefix.assign(sol.begin(), sol.begin() + i);
        child.forbid = ((i == p0) ? forbid0 : 0) | (1ULL << sol[i]);
        child.key = search.LowerBound(child);
        if (child.key >= kTbInfinite) continue;
        TbPush(S, std::move(child));
    }
    std::vector<uint8_t>().swap(S.subs[index].sol);
}

int TbNext(TbSolver& S)
{
    const TbProblem& P = S.P;
    RemoveAnswer(S.folder, "design.csv");
    if (!P.feasible) return 0;
    TbSearch search(P);
    long long spent = 0;
    while (!S.queue.empty()) {
        TbQueueItem top = S.queue.top();
        S.queue.pop();
        if (!S.subs[top.sub].solved && spent >= kTbCallBudget) {
            /* Out of budget: hand out the best layout already found, if there is one. */
            std::vector<TbQueueItem> held(1, top);
            bool haveSolved = false;
            while (!S.queue.empty()) {
                TbQueueItem it = S.queue.top();
                S.queue.pop();
                if (S.subs[it.sub].solved) {
                    top = it;
                    haveSolved = true;
                    break;
                }
                held.push_back(it);
            }
            for (const TbQueueItem& it : held) S.queue.push(it);
            if (!haveSolved) {
                if (spent >= kTbHardBudget) return 0;
                top = S.queue.top();
                S.queue.pop();
            }
        }
        TbSub& sub = S.subs[top.sub];
        if (!sub.solved) {
            long long budget = std::max(kTbCallBudget - spent, kTbMinSolveBudget);
            std::vector<uint8_t> sol;
            int64_t cost = 0;
            long long used = 0;
            bool ok = search.Solve(sub, budget, sol, cost, used);
            spent += used;
            if (Tracing())
                std::fprintf(stderr, "tb: subproblem %zu (prefix %zu) %s after %lld nodes, cost %lld\n", top.sub,
                             sub.prefix.size(), !ok ? "empty or unsolved" : (used >= budget ? "best found" : "optimal"),
                             used, ok ? (long long)cost : -1LL);
            if (ok) {
                TbSub solved;
                solved.prefix = sub.prefix;
                solved.forbid = sub.forbid;
                solved.solved = true;
                solved.key = cost;
                solved.sol = sol;
                std::vector<uint8_t>().swap(S.subs[top.sub].prefix);
                TbPush(S, std::move(solved));
            }
            continue;
        }
        std::vector<uint8_t> sol = sub.sol;
        int64_t cost = sub.key;
        TbBranch(S, search, top.sub);
        if (!S.seenLayouts.insert(TbLayoutKey(P, sol)).second) {
            if (Tracing()) std::fprintf(stderr, "tb: layout of subproblem %zu repeats an earlier one\n", top.sub);
            continue;
        }
        if (!S.seenViews.insert(TbCallerView(P, sol)).second) continue;
        S.emitted++;
        WriteAnswer(S.folder, "design.csv", TbDesignText(P, sol, cost, S.emitted));
        return 1;
    }
    return 0;
}

/* ---------------------------------------------------------------------------------------
 * Student re-allocation (backtracking)
 * ------------------------------------------------------------------------------------- */

const long long kBtNodeBudget = 3000000;
const size_t kBtMaxKept = 200000;

struct BtOption {
    int order = 0;
    int value = 0; // priority value: order / 10
    std::string hash;
    std::vector<int> subjects;
    bool usable = true;
};

struct BtClass {
    std::string code;
    std::string block;
    std::string subject;
    int subj = -1;
    int blockIndex = -1;
    long long vacancy = 0;
    bool allowMove = false;
    bool current = false;
    bool compulsory = false;
};

struct BtSolution {
    std::vector<int> cls;     // class per picked subject
    std::vector<int> option;  // option that each class serves
    std::vector<int> moveTo;  // class a classmate moves to, or -1
    std::vector<int> values;  // satisfied priority values, ascending
    int compulsory = 0;
    int moves = 0;
    int changes = 0;
    long long vacancy = 0;
    std::vector<int> optionsUsed; // ascending option indices
    std::string signature;
};

struct BtProblem {
    int model = 1;
    int maxUnits = 0;
    int minUnits = 0;
    bool hasCompulsory = false;
    std::vector<int> bestOrders;
    std::vector<std::string> preassign;

    std::vector<BtOption> options;
    std::vector<BtClass> classes;
    std::vector<std::string> subjectCode;
    std::vector<std::vector<int>> subjectClasses;
    std::vector<std::vector<uint8_t>> conflict; // class x class
    std::vector<int> preassignedClassOfSubject; // per subject, or -1
    bool preassignOk = true;

    std::vector<int> currentValues;
    int currentCompulsory = 0;
    std::vector<int> currentClasses; // sorted
};

struct BtSolver {
    std::string folder;
    BtProblem P;
    std::vector<BtSolution> solutions;
    size_t next = 0;
};

/* AllocationScore order: the first priority value held by one side only decides; then
 * holding any compulsory block; then how many. >0 when a is better. */
int BtCompareScore(const std::vector<int>& av, int ac, const std::vector<int>& bv, int bc,
                   bool useCompulsory)
{
    size_t i = 0;
    size_t j = 0;
    while (i < av.size() || j < bv.size()) {
        if (j >= bv.size() || (i < av.size() && av[i] < bv[j])) return 1;
        if (i >= av.size() || bv[j] < av[i]) return -1;
        i++;
        j++;
    }
    if (!useCompulsory) return 0;
    if ((ac > 0) != (bc > 0)) return ac > 0 ? 1 : -1;
    if (ac != bc) return ac > bc ? 1 : -1;
    return 0;
}

std::vector<int> BtSatisfied(const BtProblem& P, const std::vector<uint8_t>& subjectTaken)
{
    std::vector<int> values;
    for (const BtOption& o : P.options) {
        if (o.subjects.empty()) continue;
        bool all = true;
        for (int s : o.subjects)
            if (!subjectTaken[s]) {
                all = false;
                break;
            }
        if (all) values.push_back(o.value);
    }
    std::sort(values.begin(), values.end());
    values.erase(std::unique(values.begin(), values.end()), values.end());
    return values;
}

bool BuildBtProblem(const std::string& folder, BtProblem& P)
{
    P = BtProblem();

    Table cfg = ReadCsv(JoinPath(folder, "config.csv"));
    int cName = Column(cfg, "name", 0);
    int cValue = Column(cfg, "value", 1);
    std::set<std::string> compulsoryBlocks;
    for (const Row& r : cfg.rows) {
        std::string name = Lower(Trim(Cell(r, cName)));
        std::string value = Cell(r, cValue);
        if (name == "model_id") {
            P.model = (int)ToInt(value, 1);
        } else if (name == "max_elective_subject") {
            P.maxUnits = (int)ToInt(value, 0);
        } else if (name == "min_elective_subject") {
            P.minUnits = (int)ToInt(value, 0);
        } else if (name == "compulsory") {
            for (auto& b : SplitBar(value)) compulsoryBlocks.insert(b);
            P.hasCompulsory = !compulsoryBlocks.empty();
        } else if (name == "best") {
            for (auto& v : SplitBar(value)) P.bestOrders.push_back((int)ToInt(v, 0));
        } else if (name == "preassignment") {
            P.preassign = SplitBar(value);
        }
    }
    if (!cfg.present || P.model < 1 || P.model > 3) return false;

    std::map<std::string, int> subjectIndex;
    auto subjectOf = [&](const std::string& code) {
        auto it = subjectIndex.find(code);
        if (it != subjectIndex.end()) return it->second;
        int id = (int)P.subjectCode.size();
        subjectIndex[code] = id;
        P.subjectCode.push_back(code);
        P.subjectClasses.push_back(std::vector<int>());
        return id;
    };

    Table sg = ReadCsv(JoinPath(folder, "subject_group.csv"));
    int gCode = Column(sg, "subject_group", 0);
    int gBlock = Column(sg, "block", 1);
    int gSubj = Column(sg, "subject", 2);
    int gVac = Column(sg, "vacancy", 3);
    int gMove = Column(sg, "allow_move", 4);
    int gCur = Column(sg, "cur_allocated", 5);
    std::map<std::string, int> classIndex;
    std::map<std::string, int> blockIndex;
    for (const Row& r : sg.rows) {
        BtClass c;
        c.code = Trim(Cell(r, gCode));
        if (c.code.empty() || classIndex.count(c.code)) continue;
        c.block = Trim(Cell(r, gBlock));
        c.subject = Trim(Cell(r, gSubj));
        c.vacancy = ToInt(Cell(r, gVac), 0);
        c.allowMove = ToInt(Cell(r, gMove), 0) != 0;
        c.current = ToInt(Cell(r, gCur), 0) != 0;
        c.compulsory = compulsoryBlocks.count(c.block) > 0;
        c.subj = subjectOf(c.subject);
        auto bi = blockIndex.find(c.block);
        if (bi == blockIndex.end()) bi = blockIndex.insert(std::make_pair(c.block, (int)blockIndex.size())).first;
        c.blockIndex = bi->second;
        classIndex[c.code] = (int)P.classes.size();
        P.subjectClasses[c.subj].push_back((int)P.classes.size());
        P.classes.push_back(c);
    }

    Table op = ReadCsv(JoinPath(folder, "option.csv"));
    int oOrder = Column(op, "order", 0);
    int oHash = Column(op, "option", 1);
    int oSubj = Column(op, "subjects", 2);
    for (const Row& r : op.rows) {
        BtOption o;
        o.order = (int)ToInt(Cell(r, oOrder), 0);
        o.value = o.order >= 0 ? o.order / 10 : -((-o.order + 9) / 10);
        o.hash = Trim(Cell(r, oHash));
        std::set<int> seen;
        for (auto& s : SplitBar(Cell(r, oSubj))) {
            int id = subjectOf(s);
            if (seen.insert(id).second) o.subjects.push_back(id);
        }
        if (o.subjects.empty()) o.usable = false;
        for (int s : o.subjects)
            if (P.subjectClasses[s].empty()) o.usable = false;
        P.options.push_back(o);
    }
    std::stable_sort(P.options.begin(), P.options.end(),
                     [](const BtOption& a, const BtOption& b) { return a.order < b.order; });

    size_t C = P.classes.size();
    P.conflict.assign(C, std::vector<uint8_t>(C, 0));
    for (size_t i = 0; i < C; i++) {
        for (size_t j = 0; j < C; j++) {
            if (i == j) continue;
            if (P.classes[i].blockIndex == P.classes[j].blockIndex || P.classes[i].subj == P.classes[j].subj)
                P.conflict[i][j] = 1;
        }
    }
    Table cf = ReadCsv(JoinPath(folder, "conflict.csv"));
    int k1 = Column(cf, "subject_group_1", 0);
    int k2 = Column(cf, "subject_group_2", 1);
    for (const Row& r : cf.rows) {
        auto a = classIndex.find(Trim(Cell(r, k1)));
        auto b = classIndex.find(Trim(Cell(r, k2)));
        if (a == classIndex.end() || b == classIndex.end() || a->second == b->second) continue;
        P.conflict[a->second][b->second] = P.conflict[b->second][a->second] = 1;
    }

    P.preassignedClassOfSubject.assign(P.subjectCode.size(), -1);
    for (auto& code : P.preassign) {
        auto it = classIndex.find(code);
        if (it == classIndex.end()) {
            P.preassignOk = false;
            continue;
        }
        int s = P.classes[it->second].subj;
        if (P.preassignedClassOfSubject[s] >= 0 && P.preassignedClassOfSubject[s] != it->second)
            P.preassignOk = false;
        P.preassignedClassOfSubject[s] = it->second;
    }

    /* The current allocation, as the student holds it now. */
    std::vector<uint8_t> taken(P.subjectCode.size(), 0);
    for (size_t i = 0; i < C; i++) {
        if (!P.classes[i].current) continue;
        P.currentClasses.push_back((int)i);
        taken[P.classes[i].subj] = 1;
        if (P.classes[i].compulsory) P.currentCompulsory++;
    }
    P.currentValues = BtSatisfied(P, taken);
    for (int o : P.bestOrders) P.currentValues.push_back(o >= 0 ? o / 10 : -((-o + 9) / 10));
    std::sort(P.currentValues.begin(), P.currentValues.end());
    P.currentValues.erase(std::unique(P.currentValues.begin(), P.currentValues.end()), P.currentValues.end());
    return true;
}

class BtSearch {
public:
    BtSearch(const BtProblem& p, std::vector<BtSolution>& out)
        : P(p), out(out), subjectTaken(p.subjectCode.size(), 0), reach(p.options.size() + 1, 0)
    {
        for (size_t i = p.options.size(); i-- > 0;)
            reach[i] = reach[i + 1] + (p.options[i].usable ? (int)p.options[i].subjects.size() : 0);
    }

    void Run()
    {
        if (!P.preassignOk || P.maxUnits <= 0 || P.minUnits > P.maxUnits) return;
        Options(0);
    }

private:
    const BtProblem& P;
    std::vector<BtSolution>& out;
    std::vector<uint8_t> subjectTaken;
    std::vector<int> cls;
    std::vector<int> opt;
    std::vector<int> moveTo;
    std::vector<int> optionsUsed;
    std::vector<int> reach; // subjects the options from i on could still add
    long long nodes = 0;
    bool stop = false;

    bool Tick()
    {
        if (++nodes > kBtNodeBudget) stop = true;
        return !stop;
    }

    bool Clashes(int c) const
    {
        for (int k : cls)
            if (P.conflict[c][k]) return true;
        return false;
    }

    void Options(size_t i)
    {
        if (stop || !Tick()) return;
        if ((int)cls.size() + reach[i] < std::max(P.minUnits, 1)) return;
        if (i == P.options.size()) {
            Leaf();
            return;
        }
        const BtOption& o = P.options[i];
        bool canTake = o.usable && (int)(cls.size() + o.subjects.size()) <= P.maxUnits;
        if (canTake) {
            for (int s : o.subjects)
                if (subjectTaken[s]) {
                    canTake = false;
                    break;
                }
        }
        if (canTake) {
            optionsUsed.push_back((int)i);
            Subjects(i, 0);
            optionsUsed.pop_back();
        }
        Options(i + 1);
    }

    void Take(size_t i, size_t k, int c, int to)
    {
        const BtOption& o = P.options[i];
        subjectTaken[o.subjects[k]] = 1;
        cls.push_back(c);
        opt.push_back((int)i);
        moveTo.push_back(to);
        Subjects(i, k + 1);
        moveTo.pop_back();
        opt.pop_back();
        cls.pop_back();
        subjectTaken[o.subjects[k]] = 0;
    }

    void Subjects(size_t i, size_t k)
    {
        if (stop) return;
        const BtOption& o = P.options[i];
        if (k == o.subjects.size()) {
            Options(i + 1);
            return;
        }
        int s = o.subjects[k];
        for (int c : P.subjectClasses[s]) {
            if (!Tick()) return;
            if (P.preassignedClassOfSubject[s] >= 0 && P.preassignedClassOfSubject[s] != c) continue;
            if (Clashes(c)) continue;
            const BtClass& k0 = P.classes[c];
            if (k0.vacancy >= 1 || k0.current) {
                Take(i, k, c, -1);
            } else if (P.model == 1 && k0.allowMove) {
                for (int t : P.subjectClasses[s]) {
                    if (t == c || P.classes[t].vacancy < 1) continue;
                    Take(i, k, c, t);
                }
            }
        }
    }

    void Leaf()
    {
        int count = (int)cls.size();
        if (count == 0 || count < P.minUnits || count > P.maxUnits) return;
        for (size_t s = 0; s < P.preassignedClassOfSubject.size(); s++) {
            int c = P.preassignedClassOfSubject[s];
            if (c >= 0 && std::find(cls.begin(), cls.end(), c) == cls.end()) return;
        }
        BtSolution sol;
        sol.compulsory = 0;
        for (int c : cls)
            if (P.classes[c].compulsory) sol.compulsory++;
        if (P.hasCompulsory && sol.compulsory == 0) return;
        sol.values = BtSatisfied(P, subjectTaken);
        int cmp = BtCompareScore(sol.values, sol.compulsory, P.currentValues, P.currentCompulsory,
                                 P.hasCompulsory);
        if (P.model == 1 ? cmp <= 0 : cmp < 0) return;

        std::vector<int> sorted = cls;
        std::sort(sorted.begin(), sorted.end());
        if (P.model == 3 && sorted == P.currentClasses) return;

        sol.cls = cls;
        sol.option = opt;
        sol.moveTo = moveTo;
        sol.optionsUsed = optionsUsed;
        for (int t : moveTo)
            if (t >= 0) sol.moves++;
        int kept = 0;
        for (int c : cls) {
            if (P.classes[c].current)
                kept++;
            else
                sol.changes++;
            sol.vacancy += P.classes[c].vacancy;
        }
        sol.changes += (int)P.currentClasses.size() - kept;
        std::vector<std::pair<int, int>> sig;
        for (size_t k = 0; k < cls.size(); k++) sig.push_back(std::make_pair(cls[k], moveTo[k]));
        std::sort(sig.begin(), sig.end());
        for (auto& e : sig) {
            sol.signature += std::to_string(e.first);
            sol.signature += '>';
            sol.signature += std::to_string(e.second);
            sol.signature += ';';
        }
        out.push_back(std::move(sol));
        if (out.size() >= kBtMaxKept * 2) Prune();
    }

public:
    static bool Better(const BtProblem& P, const BtSolution& a, const BtSolution& b)
    {
        if (P.model == 1 && a.moves != b.moves) return a.moves < b.moves;
        int cmp = BtCompareScore(a.values, a.compulsory, b.values, b.compulsory, P.hasCompulsory);
        if (cmp != 0) return cmp > 0;
        if (a.changes != b.changes) return a.changes < b.changes;
        if (P.model == 3 && a.vacancy != b.vacancy) return a.vacancy > b.vacancy;
        if (a.moves != b.moves) return a.moves < b.moves;
        if (a.optionsUsed != b.optionsUsed) return a.optionsUsed < b.optionsUsed;
        return a.signature < b.signature;
    }

    void Prune()
    {
        const BtProblem& p = P;
        std::sort(out.begin(), out.end(), [&p](const BtSolution& a, const BtSolution& b) { return Better(p, a, b); });
        out.resize(kBtMaxKept);
    }
};

void SolveBt(BtSolver& S)
{
    std::vector<BtSolution> all;
    BtSearch search(S.P, all);
    search.Run();
    const BtProblem& p = S.P;
    std::sort(all.begin(), all.end(), [&p](const BtSolution& a, const BtSolution& b) { return BtSearch::Better(p, a, b); });
    std::set<std::string> seen;
    for (auto& s : all) {
        if (!seen.insert(s.signature).second) continue;
        S.solutions.push_back(std::move(s));
    }
}

std::string BtAllocationText(const BtProblem& P, const BtSolution& s)
{
    std::vector<size_t> idx(s.cls.size());
    for (size_t k = 0; k < idx.size(); k++) idx[k] = k;
    std::stable_sort(idx.begin(), idx.end(), [&s](size_t a, size_t b) { return s.option[a] < s.option[b]; });
    std::string text = CsvLine(Row{"choice", "subject", "subject_group", "moved_to"});
    for (size_t k : idx) {
        const BtClass& c = P.classes[s.cls[k]];
        std::string to = s.moveTo[k] >= 0 ? P.classes[s.moveTo[k]].code : std::string();
        text += CsvLine(Row{P.options[s.option[k]].hash, c.subject, c.code, to});
    }
    return text;
}

/* ---------------------------------------------------------------------------------------
 * Global solver state (one of each kind, as the DllImports have no handle)
 * ------------------------------------------------------------------------------------- */

std::mutex gTbLock;
TbSolver* gTb = nullptr;
std::mutex gBtLock;
BtSolver* gBt = nullptr;

void FreeTb()
{
    if (!gTb) return;
    RemoveAnswer(gTb->folder, "design.csv");
    delete gTb;
    gTb = nullptr;
}

void FreeBt()
{
    if (!gBt) return;
    RemoveAnswer(gBt->folder, "allocation.csv");
    delete gBt;
    gBt = nullptr;
}

} // namespace

/* ---------------------------------------------------------------------------------------
 * Exported functions
 * ------------------------------------------------------------------------------------- */

SOLVER_EXPORT void CreateSolver(const char* folder)
{
    std::lock_guard<std::mutex> lock(gTbLock);
    try {
        FreeTb();
        gTb = new TbSolver();
        gTb->folder = folder ? folder : "";
        if (BuildTbProblem(gTb->folder, gTb->P)) {
            TbSub root;
            TbSearch search(gTb->P);
            root.key = search.LowerBound(root);
            if (root.key < kTbInfinite) TbPush(*gTb, std::move(root));
        } else {
            gTb->P.feasible = false;
        }
    } catch (...) {
        if (gTb) gTb->P.feasible = false;
    }
}

SOLVER_EXPORT int GenNextSolution()
{
    std::lock_guard<std::mutex> lock(gTbLock);
    try {
        if (!gTb) return 0;
        return TbNext(*gTb);
    } catch (...) {
        return 0;
    }
}

SOLVER_EXPORT void DeleteSolver()
{
    std::lock_guard<std::mutex> lock(gTbLock);
    try {
        FreeTb();
    } catch (...) {
    }
}

SOLVER_EXPORT void CreateBacktrackingSolver(const char* folder)
{
    std::lock_guard<std::mutex> lock(gBtLock);
    try {
        FreeBt();
        gBt = new BtSolver();
        gBt->folder = folder ? folder : "";
        if (BuildBtProblem(gBt->folder, gBt->P)) SolveBt(*gBt);
    } catch (...) {
        if (gBt) gBt->solutions.clear();
    }
}

SOLVER_EXPORT int GenNextBacktrackingSolution()
{
    std::lock_guard<std::mutex> lock(gBtLock);
    try {
        if (!gBt) return 0;
        RemoveAnswer(gBt->folder, "allocation.csv");
        if (gBt->next >= gBt->solutions.size()) return 0;
        const BtSolution& s = gBt->solutions[gBt->next++];
        WriteAnswer(gBt->folder, "allocation.csv", BtAllocationText(gBt->P, s));
        return 1;
    } catch (...) {
        return 0;
    }
}

SOLVER_EXPORT void DeleteBacktrackingSolver()
{
    std::lock_guard<std::mutex> lock(gBtLock);
    try {
        FreeBt();
    } catch (...) {
    }
}
