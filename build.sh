# Sourced by test.sh and start.sh: installs what is missing (the 32-bit Mono goes to .mono32/),
# and defines build, which builds the program, its tests and the stand-in library (stubs/) into out/.
case $(dpkg --print-architecture) in
  arm64) arch=armhf cc=arm-linux-gnueabihf-gcc ;;
  amd64) arch=i386 cc=i686-linux-gnu-gcc ;;
esac
m=$PWD/.mono32
if [ ! -f "$m/config" ] || ! command -v $cc > /dev/null || [ ! -d /usr/lib/mono/4.5/Facades ]; then
  dpkg --add-architecture $arch
  apt-get update -q
  apt-get install -yq mono-devel gcc-${cc%-gcc} libc6:$arch libgcc-s1:$arch zlib1g:$arch libgssapi-krb5-2:$arch
  rm -rf "$m" && mkdir -p "$m"
  (cd "$m" && apt-get download mono-runtime-sgen:$arch mono-runtime-common:$arch && for f in *.deb; do dpkg -x $f .; done)
  sed "s|\$mono_libdir|$m/usr/lib|g" "$m/etc/mono/config" > "$m/config"
fi
export MONO_CONFIG=$m/config
mono32="$m/usr/bin/mono-sgen"
if ! $mono32 --version > /dev/null 2>&1; then
  command -v qemu-${arch%hf} > /dev/null || apt-get install -yq qemu-user
  mono32="qemu-${arch%hf} $mono32"
fi
build() {
  dotnet build tests/Tests.csproj -o out -nologo -v q -clp:ErrorsOnly
  $cc -shared -fPIC -O2 -Wall -o out/libstandin.so stubs/*.c -lm
}
