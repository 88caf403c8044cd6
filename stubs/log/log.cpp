// Stand-in for the logging library (sv.log.x64), written for this project: log ids are registered
// by name, and each line written for a registered, enabled id is appended to the file named by the
// environment setting SV_LOG_FILE, else to standard error.
#include <cstdint>
#include <cstdio>
#include <cstdlib>
#include <mutex>
#include <string>
#include <vector>

namespace
{
struct LogId
{
    std::string Name;
    std::string Parent;
    bool Enabled;
};

std::mutex g_Lock;
std::vector<LogId> g_Ids; // id N is g_Ids[N - 1]
}

extern "C" uint32_t lvlog_Register(const char* pszLogId, const char* pszParentLogId, uint32_t dwEnabledByDefault)
{
    std::lock_guard<std::mutex> Guard(g_Lock);
    std::string Name = pszLogId ? pszLogId : "";
    for (size_t i = 0; i < g_Ids.size(); i++)
        if (g_Ids[i].Name == Name)
            return (uint32_t)(i + 1);
    g_Ids.push_back({Name, pszParentLogId ? pszParentLogId : "", dwEnabledByDefault != 0});
    return (uint32_t)g_Ids.size();
}

extern "C" void lvlog_WriteString(uint32_t dwLogId, uint32_t dwLogLevel, const char* pszUserId, const char* pszMessage)
{
    std::lock_guard<std::mutex> Guard(g_Lock);
    if (dwLogId == 0 || dwLogId > g_Ids.size() || !g_Ids[dwLogId - 1].Enabled)
        return;
    const char* pFileName = getenv("SV_LOG_FILE");
    FILE* pFile = (pFileName && *pFileName) ? fopen(pFileName, "a") : stderr;
    if (!pFile)
        return;
    fprintf(pFile, "[%s] %u %s%s%s\n", g_Ids[dwLogId - 1].Name.c_str(), dwLogLevel,
            (pszUserId && *pszUserId) ? pszUserId : "", (pszUserId && *pszUserId) ? ": " : "",
            pszMessage ? pszMessage : "");
    if (pFile != stderr)
        fclose(pFile);
}
