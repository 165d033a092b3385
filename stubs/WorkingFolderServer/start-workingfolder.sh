#!/usr/bin/env bash
# Starts the Working Folder server stand-in (out/WorkingFolderServer.exe) on 127.0.0.1 and points
# the plug-in at it: the Mono registry value HKLM\SOFTWARE\DRAVONOR\SymeDor Document Information
# Entry\ExtDWDI\SERVER, which the plug-in reads as its server address. Bearer tokens are checked
# with the sign-in service stand-in at the given address.
# Usage: stubs/WorkingFolderServer/start-workingfolder.sh <port> <data folder> <sign-in service URL>
#   e.g. start-workingfolder.sh 8090 ~/WorkingFolderData http://127.0.0.1:8089/
set -eu
if [ $# -ne 3 ]; then
    echo "usage: $0 <port> <data folder> <sign-in service URL>" >&2
    exit 2
fi
root=$(cd "$(dirname "$0")/../.." && pwd)
export WF_SERVER="http://127.0.0.1:$1/"
csharp -e '
Microsoft.Win32.Registry.SetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\DRAVONOR\SymeDor Document Information Entry\ExtDWDI",
    "SERVER", System.Environment.GetEnvironmentVariable("WF_SERVER"));
'
echo "SERVER = $WF_SERVER"
exec mono "$root/out/WorkingFolderServer.exe" "$1" "$2" "${3%/}/api/userinfo"
