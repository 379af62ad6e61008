# Sourced by test.sh and start.sh from the project folder: builds the GPS51 stand-in (stubs/Gps51)
# and starts it in the background, unless something already answers on its port (5051, as in
# stubs/Gps51/appsettings.json and src/appsettings.json), which is then reused. Waits until it
# answers; gps51_stop stops only the one started here.
gps51_pid=
gps51_up() { (exec 3<>/dev/tcp/127.0.0.1/5051) 2>/dev/null; }
gps51_stop() { if [ -n "$gps51_pid" ]; then kill "$gps51_pid" 2>/dev/null || true; fi; }
if ! gps51_up; then
  dotnet build stubs/Gps51 -nologo -v q -o stubs/Gps51/bin/run >/dev/null
  (cd stubs/Gps51 && exec dotnet bin/run/Gps51Stub.dll >bin/run/stub.log 2>&1) &
  gps51_pid=$!
  for _ in $(seq 120); do
    gps51_up && break
    kill -0 "$gps51_pid" 2>/dev/null || { echo "GPS51 stand-in did not start: stubs/Gps51/bin/run/stub.log" >&2; exit 1; }
    sleep 0.5
  done
  gps51_up || { echo "GPS51 stand-in does not answer on 127.0.0.1:5051" >&2; gps51_stop; exit 1; }
fi
