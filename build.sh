#!/bin/sh
# Builds every part into bin/; "./build.sh test" then runs the tests.
set -e
cd "$(dirname "$0")"
mkdir -p bin
gcc -shared -fPIC -o bin/libpcshll32.so stubs/pcshll32/hllapi.c
cs() { mcs -nologo -out:bin/"$@"; }
cs ProdEhllapi.dll -t:library 002_ProdEHLLAPI/src/ProdEHLLAPI/*.cs
cs EhllapiExample.exe -r:bin/ProdEhllapi.dll 002_ProdEHLLAPI/src/EhllapiExample/*.cs
cs ProdEhllapi.Tests.dll -t:library -pkg:nunit -r:bin/ProdEhllapi.dll 002_ProdEHLLAPI/src/ProdEHLLAPI.Tests/*.cs
if [ "$1" = test ]
then
    cd bin && xvfb-run -a nunit-console -nologo -noshadow -noresult ProdEhllapi.Tests.dll
fi
