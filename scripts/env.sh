# Sourced by test.sh and play.sh: installs what the game needs from Debian where it is missing,
# restores MonoGame's content builder, and puts Debian's ffmpeg and ffprobe on PATH under the names
# that the content builder runs. OpenAL uses its null output where there is no sound device.
set -e
cd "$(dirname "${BASH_SOURCE[0]}")/.."
missing=""
for package in libsdl2-2.0-0 libopenal-dev libfreeimage-dev ffmpeg xvfb xauth fonts-dejavu-core; do
    dpkg -s "$package" >/dev/null 2>&1 || missing="$missing $package"
done
if [ -n "$missing" ]; then
    sudo=""
    [ "$(id -u)" = 0 ] || sudo=sudo
    $sudo apt-get update -qq
    DEBIAN_FRONTEND=noninteractive $sudo apt-get install -y -qq $missing >/dev/null
fi
mkdir -p obj/tools
ln -sf "$(command -v ffmpeg)" obj/tools/mgcb-ffmpeg
ln -sf "$(command -v ffprobe)" obj/tools/mgcb-ffprobe
export PATH="$PWD/obj/tools:$PATH"
dotnet tool restore >/dev/null
[ -e /dev/snd ] || export ALSOFT_DRIVERS="${ALSOFT_DRIVERS:-null}"

# Runs its arguments in the display, or under Xvfb where there is none.
with_display()
{
    if [ -n "$DISPLAY" ]; then
        "$@"
    else
        xvfb-run -a -s "-screen 0 1280x720x24" "$@"
    fi
}
