#!/bin/sh
set -e
cd "$(dirname "$0")"
mkdir -p bin
gcc -shared -fPIC -o bin/libpcshll32.so stubs/pcshll32/hllapi.c
cs() { mcs -nologo -r:System.Windows.Forms -r:bin/UIAutomationClient.dll -out:bin/"$@"; }
ui="-r:bin/ProdUI.dll -r:bin/ProdEhllapi.dll"
mcs -nologo -t:library -r:System.Windows.Forms -out:bin/UIAutomationClient.dll stubs/UIAutomation/*.cs
cs ProdUI.dll -t:library -r:System.Xml -recurse:'src/ProdUI/*.cs'
cs ProdEhllapi.dll -t:library src/ProdEHLLAPI/*.cs
cs FormsExample.exe stubs/FormsExample/*.cs
cs FormsExampleProd.exe $ui src/FormsExampleProd/*.cs
cs WpfExampleProd.exe $ui src/WpfExampleProd/*.cs
cs EhllapiExample.exe $ui src/EhllapiExample/*.cs
cs Tests.dll -t:library -pkg:nunit $ui src/ProdUI.Tests/*.cs src/ProdEHLLAPI.Tests/*.cs
[ "$1" != test ] || (cd bin && xvfb-run -a nunit-console -nologo -noshadow -noresult Tests.dll)
