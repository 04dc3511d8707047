# 供 source：没有 DISPLAY 时用 :99，那里还没有 X 服务就启动 Xvfb。
if [ -z "${DISPLAY:-}" ]; then
  export DISPLAY=:99
  if [ ! -e /tmp/.X11-unix/X99 ]; then
    Xvfb :99 -screen 0 1280x1024x24 >/dev/null 2>&1 &
    sleep 1
  fi
fi
