#!/usr/bin/env bash
# Stand-in for installing SymeDor Desk on this machine. It makes the desk's folders under one
# folder (desk root with its link and user folders, and the trays folder), sets the desk's install
# keys in the Mono registry that Utility.IsInstalledDW and InstallInfo read (install path and
# version), and the desk settings the stand-in toolkit answers XDW_GetInformation from (desk root,
# user folder, file-name delimiter and digits). It writes no licence or subscription value.
# Usage: stubs/desk/setup-desk.sh [folder]   (default: $SYMEDOR_DESK_HOME, else ~/SymeDorDesk)
set -eu
export DESK_HOME
DESK_HOME=$(realpath -m "${1:-${SYMEDOR_DESK_HOME:-$HOME/SymeDorDesk}}")
mkdir -p "$DESK_HOME/Desk/Link" "$DESK_HOME/Desk/User" "$DESK_HOME/Trays"
csharp -e '
string home = System.Environment.GetEnvironmentVariable("DESK_HOME");
string install = @"HKEY_LOCAL_MACHINE\SOFTWARE\DRAVONOR\MPM3";
Microsoft.Win32.Registry.SetValue(install, "InstallPath", home);
Microsoft.Win32.Registry.SetValue(install + @"\SystemInfo", "MajorVersion", 9);
Microsoft.Win32.Registry.SetValue(install + @"\SystemInfo", "MinorVersion", 0);
Microsoft.Win32.Registry.SetValue(install + @"\SystemInfo", "PatchVersion", 2);
string settings = @"HKEY_CURRENT_USER\SOFTWARE\DRAVONOR\MPM3\MPWS";
Microsoft.Win32.Registry.SetValue(settings, "DeskRoot", System.IO.Path.Combine(home, "Desk"));
Microsoft.Win32.Registry.SetValue(settings, "UserFolder", System.IO.Path.Combine(home, "Desk", "User"));
Microsoft.Win32.Registry.SetValue(settings, "FileNameDelimiter", "_");
Microsoft.Win32.Registry.SetValue(settings, "FileNameDigits", 3);
'
echo "SymeDor Desk stand-in set up in $DESK_HOME"
