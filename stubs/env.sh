# Stand-in for the Windows environment the program expects; source it before starting the
# program or its tests. It puts the stand-ins of this folder first on PATH and LD_LIBRARY_PATH,
# builds the user32 stand-in, lets Mono accept the program's backslash paths, and creates the
# registry's Run key (Mono keeps the registry under ~/.mono/registry), which Windows always has.
stubs=$(cd "$(dirname "${BASH_SOURCE[0]}")" && pwd)
[ "$stubs/libuser32.so" -nt "$stubs/user32.c" ] || gcc -shared -fPIC -o "$stubs/libuser32.so" "$stubs/user32.c"
export PATH="$stubs:$PATH"
export LD_LIBRARY_PATH="$stubs${LD_LIBRARY_PATH:+:$LD_LIBRARY_PATH}"
export MONO_IOMAP=all
mkdir -p "$HOME/.mono/registry/CurrentUser/software/microsoft/windows/currentversion/run"
