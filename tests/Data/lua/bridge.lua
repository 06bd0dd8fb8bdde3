-- The Lua side that the bridge tests load into the running client: the functions the core calls
-- by name (IsOnlyLuaProcess, ProcessProtocol, IsRpc, OnExtendRpcTimeOut, OnLuaTimer), each noting
-- in LuaSeen what reached it.
LuaSeen = {}
LuaOnlyProtocols = {}
LuaRpcs = {}

local function Note(text)
    LuaSeen[#LuaSeen + 1] = text
end

function IsOnlyLuaProcess(id)
    return LuaOnlyProtocols[id] == true
end

function IsRpc(id)
    return LuaRpcs[id] == true
end

-- The bytes after a protocol's C# fields: Lua's own field, one compact uint.
function ProcessProtocol(core, linkID, id, stream, data)
    local extend = stream:PopFrontCompactUint32(0)
    Note(string.format('process %d %d', id, extend))
    return true, extend
end

function OnExtendRpcTimeOut(core, linkID, id, arg)
    Note(string.format('rpc timeout %d', id))
end

function OnLuaTimer(timerID)
    Note(string.format('timer %d', timerID))
end

-- Lua alone handles this protocol; its handler gets what ProcessProtocol returned.
function HandleOnlyInLua(id)
    LuaOnlyProtocols[id] = true
    g_oCore:RegisterLuaProtocolHandler(id, function(protocolID, protocol, extend)
        Note(string.format('handler %d %d', protocolID, extend))
    end)
end

-- UI callbacks: a drawn task prize and a new mail.
function NotePrize(taskID, item, itemCount, tili, gold, exp, yuanBao)
    Note(string.format('prize %d gold %d', taskID, gold))
end

function NoteMail(msg)
    Note(string.format('mail %d', msg.MailID))
end

function LuaSeenText()
    return table.concat(LuaSeen, '\n')
end
