#!/bin/bash
# Starts TALNOTIA under Mono against the local stand-in of the vendor's server (stubs/server.py).
set -e
cd "$(dirname "$0")"
EXE=src/TALNOTIA/bin/Release/net48/TALNOTIA.exe
[ -f "$EXE" ] || dotnet build src/TALNOTIA -c Release

# The stand-in on a free port; it prints the port, and ends with this script.
exec 3< <(exec python3 stubs/server.py --port 0)
STUB=$!
trap 'kill $STUB' EXIT
read -r PORT <&3
export TALNOTIA_SERVER_URL="http://127.0.0.1:$PORT/api/rcsvc.php?v=2"

# The install time stamp the Windows installer writes (HKLM, value "it"), stored only when absent;
# Mono keeps HKLM in /etc/mono/registry, or in the user's own store where that is not writable.
[ -w /etc/mono/registry ] || export MONO_REGISTRY_PATH="$HOME/.mono/registry"
csharp -e 'var k = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@"SOFTWARE\{DAF8B7E5-449D-4180-8281-10E536E597F2}");
if (k.GetValue("it") == null) k.SetValue("it", DateTime.Now.ToString("yyyyMMddHHmmss"));'

export MONO_IOMAP=all
if [ -z "$DISPLAY" ]; then
    xvfb-run -a mono "$EXE" "$@"
else
    mono "$EXE" "$@"
fi
