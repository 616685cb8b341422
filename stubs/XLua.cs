// Stand-in for XLua (not served here): a small LuaEnv with the members that src/ calls, handing the
// Lua work to NLua (Lua 5.4).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace XLua
{
    public class LuaEnv
    {
        public delegate byte[] CustomLoader(ref string filepath);

        // print goes to Debug.Log, and require asks the custom loaders before Lua's file searchers.
        const string Setup = @"
local log, find = cs_log, cs_find
cs_log, cs_find = nil, nil
function print(...)
    local t = table.pack(...)
    for i = 1, t.n do t[i] = tostring(t[i]) end
    log(table.concat(t, '\t'))
end
table.insert(package.searchers, 2, function(name)
    local code, path = find(name)
    if code then return assert(load(code, '@' .. path)), path end
end)";

        readonly NLua.Lua lua = new NLua.Lua();
        readonly List<CustomLoader> loaders = new List<CustomLoader>();
        // Held here so that the delegates Lua calls are not collected.
        readonly KeraLua.LuaFunction log, find;

        public LuaTable Global { get; }

        public LuaEnv()
        {
            log = state => { Debug.Log(KeraLua.Lua.FromIntPtr(state).ToString(1)); return 0; };
            find = Find;
            lua.State.Register("cs_log", log);
            lua.State.Register("cs_find", find);
            lua.DoString(Setup, "XLua");
            Global = new LuaTable((NLua.LuaTable)lua["_G"]);
        }

        public void AddLoader(CustomLoader loader) => loaders.Add(loader);

        // A loader's null answer passes the name to the next one.
        int Find(IntPtr state)
        {
            KeraLua.Lua L = KeraLua.Lua.FromIntPtr(state);
            string name = L.ToString(1);
            foreach (CustomLoader loader in loaders)
            {
                string path = name;
                byte[] code = loader(ref path);
                if (code != null)
                {
                    L.PushBuffer(code);
                    L.PushString(path);
                    return 2;
                }
            }
            return 0;
        }

        // A Lua error is thrown as NLua's LuaScriptException.
        public object[] DoString(string chunk, string chunkName = "chunk", LuaTable env = null)
        {
            NLua.LuaFunction function = lua.LoadString(chunk, chunkName);
            if (env != null)
                ((NLua.LuaFunction)lua["debug.setupvalue"]).Call(function, 1, env.table);
            return function.Call();
        }

        public void Tick() => lua.State.GarbageCollector(KeraLua.LuaGC.Step, 0);
    }

    public class LuaTable
    {
        internal readonly NLua.LuaTable table;

        internal LuaTable(NLua.LuaTable table)
        {
            this.table = table;
        }

        // Null when the value is no function.
        public void Get(string key, out Action value)
        {
            NLua.LuaFunction function = table[key] as NLua.LuaFunction;
            value = function == null ? null : () => function.Call();
        }
    }
}
